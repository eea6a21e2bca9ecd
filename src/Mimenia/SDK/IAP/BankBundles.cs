using System.Collections.Generic;

namespace Mimenia.SDK.IAP
{
    /// <summary>
    /// A bundle that the game sells; the game fills the list from its catalogue.
    /// </summary>
    public class BankBundles
    {
        public static readonly List<BankBundles> bundles = new List<BankBundles>();

        public string _tag;
        public string _sku;
        public decimal _price;

        public static BankBundles getByTag(string _tag)
        {
            return bundles.Find(b => b._tag == _tag);
        }

        public static BankBundles getBySKU(string _sku)
        {
            return bundles.Find(b => b._sku == _sku);
        }
    }
}
