/*
 * Tests PlayerValue on a player. Purchases go to the validate function and carry a status st: 0
 * while pending, 1 when valid and 2 when rejected. Lifetime value and the paying and cheating
 * flags follow that status, and the record is saved under the player key. Results arrive
 * asynchronously, so tests poll the saved string or a property with Host.WaitFor. Further tests
 * cover spending power and a save and load of older data.
 */
using System;
using Firebase.Functions;
using Mimenia.SDK;
using Mimenia.SDK.IAP;
using Mimenia.SDK.Items;
using Mimenia.SDK.Plugins;
using UnityEngine;
using Xunit;

public class PlayerValueTests
{
    /// <summary>
    /// Holds one purchase still at st 0 with its receipt, so loading this record makes PlayerValue
    /// send the receipt again.
    /// </summary>
    private const string PendingPurchase = "{\"PlayerValue\":{\"ltv\":0,\"gem\":0,\"iaps\":[{\"r\":\"receipt\",\"id\":\"t1\",\"pack\":\"gems\",\"iso\":\"USD\",\"price\":2.0,\"st\":0}]}}";

    private static string Saved => PlayerPrefs.GetString("player");

    [Fact]
    public void ReceiptAnswerDecidesStatusAndLtvAndIsSaved()
    {
        Host.Reset();
        // The bundle maps tag gems to sku store.gems at price 5.
        BankBundles.bundles.Add(new BankBundles { _tag = "gems", _sku = "store.gems", _price = 5 });
        var value = Host.NewPlayer(1).LifeTimeValue;

        value.RegisterPurchase(new PlayerValue.PurchaseData("receipt", "t1", "store.gems", "EUR", 4.99f));
        // With validate answering 0 the purchase ends at st 2, the player is flagged cheating and
        // lifetime value stays 0.
        Assert.True(Host.WaitFor(() => Saved.Contains("\"st\":2")));
        Assert.True(value.isCheating);
        Assert.Equal(0, value.CrudeLTV);

        (string, float, string) validated = default;
        // OnPurchaseValidated is static, so the finally block clears it and restores the 0 answer
        // for later tests.
        PlayerValue.OnPurchaseValidated = (_package, _price, _currency) => validated = (_package, _price, _currency);
        FirebaseFunctions.DefaultInstance.functions["validate"] = _receipt => "1";
        try
        {
            value.RegisterPurchase(new PlayerValue.PurchaseData("receipt", "t2", "store.gems", "EUR", 4.99f));
            Assert.True(Host.WaitFor(() => Saved.Contains("\"st\":1")));
            // The callback gets the bundle tag, not the sku, together with the purchase's own
            // price and currency.
            Assert.Equal(("gems", 4.99f, "EUR"), validated);
            value.RegisterPurchase(new PlayerValue.PurchaseData("receipt", "t3", "unknown", "EUR", 1f));
            // A total of 6 matches the bundle's price 5 for the valid store.gems purchase plus 1
            // for the unknown sku, not 4.99 + 1.
            Assert.True(Host.WaitFor(() => value.CrudeLTV == 6));
        }
        finally
        {
            PlayerValue.OnPurchaseValidated = null;
            FirebaseFunctions.DefaultInstance.functions["validate"] = _receipt => "0";
        }
        Assert.True(value.isPaying);
        Assert.Contains("\"pack\":\"gems\"", Saved);
        // Saved purchases keep the pack name, and the word receipt appears nowhere in the saved
        // text.
        Assert.DoesNotContain("receipt", Saved);
    }

    [Fact]
    public void PendingReceiptIsSentOnLaterLoadAndResumeButNotOffline()
    {
        Host.Reset();
        PlayerPrefs.SetString("player", PendingPurchase);
        var loaded = Host.NewPlayer(1).LifeTimeValue;
        // Loading the pending record resends the receipt, and the answer 0 turns it to st 2.
        Assert.True(Host.WaitFor(() => loaded.isCheating && Saved.Contains("\"st\":2")));

        PlayerPrefs.SetString("player", PendingPurchase);
        Application.internetReachability = NetworkReachability.NotReachable;
        var player = Host.NewPlayer(1);
        player.gameObject.SendMessage("OnApplicationPause", false);
        // While offline, neither the load nor a resume, sent as OnApplicationPause with false,
        // submits it, so the 300 ms wait must time out.
        Assert.False(Host.WaitFor(() => player.LifeTimeValue.isCheating, 300));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Back online, the same resume message sends the pending receipt.
        player.gameObject.SendMessage("OnApplicationPause", false);
        Assert.True(Host.WaitFor(() => player.LifeTimeValue.isCheating));
    }

    [Fact]
    public void GemsSpentCountOnlyTheCurrentPlayersBankCurrency()
    {
        Host.Reset();
        // The bank currency is item 7, so only spending of id 7 by the current player counts.
        DataManager.items = new ItemDatabase { bankCurrency = new ItemData { id = 7 } };
        var other = Host.NewPlayer(1);
        var player = Host.NewPlayer(1);

        PlayerItems.ItemsUpdated(player, 7, 4, StatisticTag.Spend);
        PlayerItems.ItemsUpdated(player, 8, 50, StatisticTag.Spend);
        PlayerItems.ItemsUpdated(other, 7, 50, StatisticTag.Spend);

        // The spend of item 8 and the other player's 50 are ignored, leaving 4.
        Assert.Equal(4, player.LifeTimeValue.spendingPower);
    }

    [Fact]
    public void SpendingPowerIsFiveTimesForAPayingPlayer()
    {
        Host.Reset();
        PlayerPrefs.SetString("player", "{\"PlayerValue\":{\"gem\":4}}");
        // Level 3 with 4 gems gives L * S = 3*4 = 12.
        Assert.Equal(12, Host.NewPlayer(3, "L * S").LifeTimeValue.spendingPower);

        // The same record with the purchase at st 1 makes the player paying, so spending power
        // becomes 5*12 = 60.
        PlayerPrefs.SetString("player", PendingPurchase.Replace("\"st\":0", "\"st\":1").Replace("\"gem\":0", "\"gem\":4"));
        Assert.Equal(60, Host.NewPlayer(3, "L * S").LifeTimeValue.spendingPower);
    }

    [Fact]
    public void ValueSurvivesSaveAndLoadAndLegacyDataCountsTwoGemsALevel()
    {
        Host.Reset();
        // Older data: it has ltv and a valid purchase but no gem field.
        PlayerPrefs.SetString("player", "{\"PlayerValue\":{\"ltv\":2.5,\"iaps\":[{\"id\":\"t1\",\"pack\":\"gems\",\"st\":1}]}}");
        Host.NewPlayer(5);
        Player.Save(true, true);

        var loaded = Host.NewPlayer(1).LifeTimeValue;

        Assert.Equal(2.5f, loaded.CrudeLTV);
        Assert.True(loaded.isPaying);
        // The level-5 player counted two gems a level, 10, and saved it. The level-1 loader reads
        // back 10, and paying makes it 10*5 = 50.
        Assert.Equal(10 * 5, loaded.spendingPower);
    }
}
