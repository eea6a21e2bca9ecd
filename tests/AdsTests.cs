/*
 * Tests the ads network component through Host. Each test clears the shared static state with
 * Host.Reset, then builds an AdsNetwork from three formula strings for cooldown, pool size and
 * pool refill. It then creates a player, and only after that reads the network's values, because
 * the formulas read that player's spending power. A saved ads record can replace the formulas with
 * a stored group.
 */
using Mimenia.SDK;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void RewardVideoShowsThroughTheAwakeNetwork()
    {
        Host.Reset();
        // With every formula at 1 the pool holds one video, so one show is enough to make
        // RewardVideoReady turn false at the end.
        var ads = Host.NewAds("1", "1", "1");
        Host.NewPlayer(1);
        // A nullable result lets Assert.True fail on null as well, which tells a callback that
        // never ran apart from one that reported false.
        bool? result = null;

        Assert.True(AdsMimenia.RewardVideoReady());
        AdsMimenia.ShowRewardVideo(_isOk => result = _isOk);
        Object.Destroy(ads);

        Assert.True(result);
        Assert.False(AdsMimenia.RewardVideoReady());
    }

    [Fact]
    public void FormulasTakeSpendingPowerOfTheCurrentPlayer()
    {
        Host.Reset();
        PlayerPrefs.SetString("player", "{}");
        var ads = Host.NewAds("S * 100", "S + 1", "S / 2");
        // Whale definer L at level 4 gives spending power 4, so the formulas trace to 4*100 = 400,
        // 4+1 = 5 and 4/2 = 2.
        Host.NewPlayer(4, "L");

        Assert.Equal(400, ads.CoolDownTime);
        Assert.Equal(5, ads.PoolSize);
        Assert.Equal(2, ads.PoolRefill);
    }

    [Fact]
    public void FirstLoadPicksAGroupThatLaterLoadsRestore()
    {
        Host.Reset();
        var first = Host.NewAds("14400", "3", "1");
        Host.NewPlayer(1);
        // The saved ads_test1 record holds the id of the group this first load chose.
        Player.Save(true, true);
        var saved = JsonObject.FromJson(PlayerPrefs.GetString("ads_test1"));
        // An id of ads_test1_5+5 means pool 5 and refill 5. Otherwise the network kept its own
        // formulas, giving pool 3 and refill 1.
        var pool = JSONHelper.Get(saved, "id", string.Empty) == "ads_test1_5+5" ? 5 : 3;
        Assert.Equal(pool, first.PoolSize);
        Assert.Equal(pool == 5 ? 5 : 1, first.PoolRefill);

        // The formulas of 7 are ignored here: the later load restores the saved group, so the
        // cooldown stays 14400 from the first network's formula.
        var later = Host.NewAds("7", "7", "7");
        Host.NewPlayer(1);
        Assert.Equal(pool, later.PoolSize);
        Assert.Equal(14400, later.CoolDownTime);

        // Once the record is overwritten with the 3+1 id, a network built with formulas of 7 takes
        // pool 3 and refill 1 from that id instead.
        PlayerPrefs.SetString("ads_test1", "{\"id\":\"ads_test1_3+1\"}");
        var missing = Host.NewAds("7", "7", "7");
        Host.NewPlayer(1);
        Assert.Equal(3, missing.PoolSize);
        Assert.Equal(1, missing.PoolRefill);
    }

    [Fact]
    public void OnlyTheCurrentPlayersLoadPicksTheGroup()
    {
        Host.Reset();
        var ads = Host.NewAds("7", "7", "7");
        var gameObject = new GameObject("players");
        gameObject.SetActive(false);
        // Both players sit on one inactive object, so they load together when it is activated. The
        // single PlayerValue carries whale definer 1.
        gameObject.AddComponent<Player>();
        gameObject.AddComponent<Player>();
        Inspector.Set(gameObject.AddComponent<PlayerValue>(), "whaleDefiner", new Expression("1"));
        gameObject.SetActive(true);

        // The first player's load comes first but is not the current one's: it leaves the group to the second.
        var saved = JsonObject.FromJson(PlayerPrefs.GetString("ads_test1", "{}"));
        // Pool is 5 if the saved id names the 5+5 group, or else the formula value 7. The id must
        // be present after the loads either way.
        Assert.Equal(JSONHelper.Get(saved, "id", string.Empty) == "ads_test1_5+5" ? 5 : 7, ads.PoolSize);
        Assert.True(saved.ContainsKey("id"));
    }
}
