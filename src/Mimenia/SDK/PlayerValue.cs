/*
 * Tracks a player's lifetime value. A registered purchase starts as Pending and its receipt goes
 * to the Firebase callable "validate". A "1" reply marks it Valid, adds the bundle price (or 1) to
 * crudeLTV and raises OnPurchaseValidated. Any other reply marks it NotValid. Pending purchases
 * that still hold a receipt are retried after a non-first player load and when the app resumes
 * with network access. Bank-currency item updates add up in gemsSpent, which together with the
 * player level feeds whaleDefiner to give spendingPower.
 */
using System;
using System.Collections.Generic;
using Firebase.Functions;
using JetBrains.Annotations;
using UnityEngine;

namespace Mimenia.SDK
{
    /// <summary>
    /// Player LTV
    /// </summary>
    public class PlayerValue : PlayerStored
    {
        // LTV variable name
        public const string NameShort = "ltv";
        // LTV variable name
        public const string NameFull = "Life Time Value";

        /// <summary>
        /// Receives the package id, the localized price and the ISO currency code once a purchase
        /// validates.
        /// </summary>
        public static Action<string, float,string> OnPurchaseValidated;
        
        public enum PurchaseStatus
        {
            Pending = 0,
            Valid = 1,
            NotValid = 2
        }

        protected float crudeLTV;
        private int gemsSpent;

        [ExpressionArgument("L", 1, "Player level")]
        [ExpressionArgument("S", 0, "Gems spent")]
        [SerializeField]
        [Tooltip("Формула, определяющая процент ДНК кашалота у пользователя.")]
        private Expression whaleDefiner;
        
        protected List<PurchaseData> PurchaseList = new List<PurchaseData>();

        private void Awake()
        {
            Items.PlayerItems.ItemsUpdatedEventGlobal+= updateSpending;
            Player.OnLoaded += CheckOldPurchases;
        }

        void OnApplicationPause( bool pause ) 
        {
            if( !pause )
            {
                CheckOldPurchases();
            }
        }

        // Crude sum of all puchases
        public float CrudeLTV
        {
            get { return crudeLTV; }
        }
        
        /// <summary>
        /// True as soon as at least one purchase has validated. This also multiplies spendingPower
        /// by 5.
        /// </summary>
        public bool isPaying => PurchaseList.FindAll(p => p.status == PurchaseStatus.Valid).Count > 0;
        
        public bool isCheating => PurchaseList.FindAll(p => p.status == PurchaseStatus.NotValid).Count > 0;


        /// Call when player made a purchase.
        public void RegisterPurchase(PurchaseData _product)
        {
            // Status is forced to Pending so that Validate goes ahead whatever status the caller
            // set.
            _product.status = PurchaseStatus.Pending;
            PurchaseList.Add(_product);

            Validate(_product);
        }

        async void Validate(PurchaseData _product)
        {
            // Skips purchases that are already resolved or have no receipt to send.
            if (_product.status != PurchaseStatus.Pending || string.IsNullOrEmpty(_product.receipt))
            {
                return;
            }
            
            var func = FirebaseFunctions.DefaultInstance.GetHttpsCallable("validate");

            string val = await func.CallAsync(_product.receipt).ContinueWith(task => (string) task.Result.Data);
            
            // Checked again after the await because another Validate call on the same purchase,
            // such as a retry on resume, may have resolved it meanwhile.
            if (_product.status != PurchaseStatus.Pending || string.IsNullOrEmpty(_product.receipt))
            {
                return;
            }
            // Clearing the receipt makes later Validate and CheckOldPurchases calls skip this
            // purchase, and Serialize then omits "r".
            _product.receipt = string.Empty;
            
            if (val == "1")
            {
                OnPurchaseValidated.Execute(_product.packageId, _product.localizedPrice, _product.isoCurrencyCode);
                _product.status = PurchaseStatus.Valid;
                
                var vg = IAP.BankBundles.getByTag(_product.packageId);
                if (vg != null)
                {
                    // For example, a bundle priced 4.99 adds 4.99. A package with no matching
                    // bundle adds 1.
                    crudeLTV+= (float)vg._price;
                }
                else
                {
                    crudeLTV+= 1f;
                }
                
            }
            else
            {
                _product.status = PurchaseStatus.NotValid;
            }
            
            Player.Save(true,false);

        }

        /// <summary>
        /// The defaulted parameters let this serve both as the Player.OnLoaded handler and as a
        /// direct call. It does nothing on a first load or while offline.
        /// </summary>
        private void CheckOldPurchases(Player dummy = null, bool isFirstLoad = false)
        {
            if (isFirstLoad || Application.internetReachability == NetworkReachability.NotReachable )
            {
                return;
            }
            foreach (PurchaseData product in PurchaseList)
            {
                if (product.status == PurchaseStatus.Pending && !string.IsNullOrEmpty(product.receipt))
                {
                    Validate(product);
                }
            }
        }
        
        private void updateSpending(Player _player, int _id, int _count, Plugins.StatisticTag _tag)
        {
            // Only changes to the current player's bank currency item are counted.
            if (!_player.IsCurrent() || _id != ItemDatabase.instance.bankCurrency.id)
            {
                return;
            }
            gemsSpent+= _count;
        }
        public double spendingPower
        {
            get
            {
                // If whaleDefiner evaluates to 2 for a paying player, spendingPower is 10.
                var factor = isPaying ? 5d : 1d;

                return whaleDefiner.Evaluate(new Expression.Arg("L", Player.Current.level),
                    new Expression.Arg("S", gemsSpent)) * factor;
            }
        }
        public class PurchaseData
        {
            public string receipt;
            public string transactionId;
            public string packageId;
            public string isoCurrencyCode;
            public float localizedPrice;
            public PurchaseStatus status;

            /// <summary>
            /// Missing fields fall back to defaults. A missing "st" reads as 0, which is Pending.
            /// </summary>
            public PurchaseData(JsonObject data)
            {
                receipt = JSONHelper.Get(data, "r", string.Empty);
                transactionId = JSONHelper.Get(data, "id", string.Empty);
                packageId = JSONHelper.Get(data, "pack", string.Empty);
                isoCurrencyCode = JSONHelper.Get(data, "iso", "USD");
                localizedPrice = JSONHelper.Get(data, "price", 0f);
                status = (PurchaseStatus) JSONHelper.Get(data, "st", 0);
            }
            
            /// <summary>
            /// The SKU is mapped to its bank bundle tag when one exists, so Validate's getByTag
            /// lookup finds the bundle price.
            /// </summary>
            public PurchaseData(string _receipt, string _transactionId, string _packageSKU, string _currency, float _price)
            {
                receipt = _receipt;
                transactionId = _transactionId;
                isoCurrencyCode = _currency;
                localizedPrice = _price;
                status = PurchaseStatus.Pending;

                var vg = IAP.BankBundles.getBySKU(_packageSKU);
                if (vg != null)
                {
                    packageId = vg._tag;
                }
                else
                {
                    packageId = _packageSKU;
                }
            }

            public JsonObject Serialize()
            {
                var data = new JsonObject();

                // Once validation has cleared the receipt, it is not written. After a reload the
                // purchase then has an empty receipt and is not retried.
                if (!string.IsNullOrEmpty(receipt))
                {
                    data.Add("r", receipt);
                }
                
                data.Add("id", transactionId);
                data.Add("pack", packageId);
                data.Add("iso", isoCurrencyCode);
                data.Add("price", localizedPrice);
                data.Add("st", (int) status);

                return data;
            }
        }
        
        public override JsonObject Serialize()
        {
            JsonObject data = new JsonObject();

            data.Add(NameShort, crudeLTV);
            data.Add("gem", gemsSpent);
            
            // "iaps" is written only when there is at least one purchase.
            if (PurchaseList.Count > 0)
            {
                var jarr = new JsonArray();

                foreach (PurchaseData product in PurchaseList)
                {
                    jarr.Add(product.Serialize());
                }
                
                data.Add("iaps", jarr);
            }
            
            return data;
        }

        public override void Deserialize([CanBeNull] JsonObject _data)
        {
            if (_data == null)
                return;

            crudeLTV = JSONHelper.Get(_data, NameShort, 0f);
            // For example, at level 10 a payload without "gem" starts gemsSpent at 20.
            gemsSpent = JSONHelper.Get(_data, "gem", Player.Current.level * 2); // legacy clients
            if (_data.ContainsKey("iaps"))
            {
                var iaps = JSONHelper.Get(_data, "iaps", (JsonArray)null);
                if (iaps != null)
                {
                    // The list is replaced only when an "iaps" array is present. Otherwise the
                    // in-memory list is kept.
                    PurchaseList.Clear();
                    foreach (JsonObject data in iaps)
                    {
                        PurchaseList.Add(new PurchaseData(data));
                    }
                }
            }
        }
    }
}
