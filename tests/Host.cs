/*
 * Sets up the shared scene for every test. Reset clears saved prefs, marks the network reachable,
 * makes the validate cloud function answer 0 and empties the bank bundles. NewPlayer and NewAds
 * add components to an inactive object, fill serialized fields through Inspector and only then
 * activate it. WaitFor polls for results that arrive asynchronously.
 */
using System;
using System.Threading;
using Firebase.Functions;
using Mimenia.SDK;
using Mimenia.SDK.IAP;
using UnityEngine;
using Xunit;

// The code keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for the tests, as the example does.
/// </summary>
static class Host
{
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The answer 0 is the one the tests see ending a purchase at status 2 with the player
        // flagged cheating. Tests that need another answer replace this entry.
        FirebaseFunctions.DefaultInstance.functions["validate"] = _receipt => "0";
        BankBundles.bundles.Clear();
    }

    public static Player NewPlayer(int _level, string _whaleDefiner = "S")
    {
        var gameObject = new GameObject("player");
        // The object stays inactive so the fields are in place before activation runs the
        // components' Awake.
        gameObject.SetActive(false);
        var player = gameObject.AddComponent<Player>();
        player.level = _level;
        // The whale definer is the spending power formula, where S is the bank currency spent and
        // L the level. For example, L * S at level 3 with 4 gems gives 12.
        Inspector.Set(gameObject.AddComponent<PlayerValue>(), "whaleDefiner", new Expression(_whaleDefiner));
        gameObject.SetActive(true);
        return player;
    }

    public static AdsNetwork NewAds(string _cooldown, string _pool, string _refill)
    {
        var gameObject = new GameObject("ads");
        gameObject.SetActive(false);
        var ads = gameObject.AddComponent<AdsNetwork>();
        Inspector.Set(ads, "cooldownTimeExp", new Expression(_cooldown));
        Inspector.Set(ads, "poolSizeExp", new Expression(_pool));
        Inspector.Set(ads, "poolRefillExp", new Expression(_refill));
        gameObject.SetActive(true);
        return ads;
    }

    public static bool WaitFor(Func<bool> _condition, int _milliseconds = 5000)
    {
        // Returns false when the condition still fails at the timeout, which lets a test assert
        // that nothing happened.
        return SpinWait.SpinUntil(_condition, _milliseconds);
    }
}
