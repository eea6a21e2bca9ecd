// Does the engine's part and no more: makes what a scene would hold, fills the fields as the inspector
// would, activates it, then goes once through each feature, with the player's input where a click or a
// purchase would come.
using System;
using System.Threading;
using Mimenia.SDK;
using Mimenia.SDK.GUI;
using Mimenia.SDK.IAP;
using Mimenia.SDK.Items;
using Mimenia.SDK.Plugins;
using Mimenia.SDK.Quests;
using Mimenia.SDK.Tutorial;
using UnityEngine;
using UnityEngine.UI;

// Gem id 1 is both the bank currency and task 10's reward.
var gem = new ItemData { id = 1 };
// ItemDatabase.instance reads DataManager.items, so this is set before any component exists.
DataManager.items = new ItemDatabase { bankCurrency = gem };
DataManager.tasks = new TaskDatabase();
var task = new TaskData { id = 10, Category = QuestType.Order };
task.RewardList.items.Add(gem);
DataManager.tasks.entries.Add(task);
// Its SKU matches the purchase registered below, so getBySKU finds it.
BankBundles.bundles.Add(new BankBundles { _tag = "gems_small", _sku = "store.gems_small", _price = 5 });

// PlayerPrefs is static, so the second run's Player.Start loads whatever the first run saved under
// "player".
for (var run = 1; run <= 2; run++)
{
    Console.WriteLine("Run " + run + (run == 1 ? ", first start" : ", a later start with what the first one saved"));
    var adsObject = new GameObject("ads");
    // Kept inactive so that Awake, OnEnable and Start wait for SetActive(true), which comes after
    // Inspector.Set has filled the fields.
    adsObject.SetActive(false);
    var ads = adsObject.AddComponent<AdsNetwork>();
    Inspector.Set(ads, "cooldownTimeExp", new Expression("14400"));
    Inspector.Set(ads, "poolSizeExp", new Expression("3"));
    Inspector.Set(ads, "poolRefillExp", new Expression("1"));
    adsObject.SetActive(true);

    var playerObject = new GameObject("player");
    playerObject.SetActive(false);
    var player = playerObject.AddComponent<Player>();
    player.level = 3;
    var value = playerObject.AddComponent<PlayerValue>();
    Inspector.Set(value, "whaleDefiner", new Expression("L + S/10"));
    // Player.Awake makes this player Current, and Player.Start gives each PlayerStored part its
    // saved object, or null on a first start.
    playerObject.SetActive(true);

    if (run == 1)
    {
        PlayerItems.ItemsUpdated(player, gem.id, 20, StatisticTag.Spend);
        value.RegisterPurchase(new PlayerValue.PurchaseData("receipt", "t1", "store.gems_small", "USD", 4.99f));
        // Returns when the "player" key exists or after 5000 ms; the result is ignored.
        SpinWait.SpinUntil(() => PlayerPrefs.HasKey("player"), 5000);
        AdsMimenia.ShowRewardVideo(_isOk => Console.WriteLine("Reward video shown: " + _isOk));
    }
    Console.WriteLine("Ads: ready " + AdsMimenia.RewardVideoReady() + ", cooldown " + ads.CoolDownTime + ", pool " + ads.PoolSize + " refilled by " + ads.PoolRefill + ", group " + PlayerPrefs.GetString("ads_test1"));
    Console.WriteLine("Player: spending power " + value.spendingPower + ", LTV " + value.CrudeLTV + ", paying " + value.isPaying + ", cheating " + value.isCheating);
    Console.WriteLine("Saved: " + PlayerPrefs.GetString("player"));
}

var tasks = TaskDatabase.instance;
// Arguments the formula does not use are ignored, while a name in the formula with no matching Arg
// throws ArgumentException.
var price = new TaskDatabase.CategorySettings().TaskPrice.Evaluate(new Expression.Arg("R", 1), new Expression.Arg("L", 1));
Console.WriteLine("Tasks: #10 is " + tasks.GetCategory((byte) tasks[10].Category) + ", orders " + tasks.GetByCategory(QuestType.Order).Count + ", producers of gems " + tasks.GetProducers(gem).Count + ", task price " + price);

var tutorialObject = new GameObject("tutorial");
tutorialObject.SetActive(false);
var root = tutorialObject.AddComponent<TutorialRoot>();
var tutorial = tutorialObject.AddComponent<TutorialSequence>();
// Needed before activation: TutorialRoot.Awake sets stage.Owner through RefreshLinks.
root.stage = tutorial;
tutorialObject.SetActive(true);
tutorial.AddStage<TutorialStage>();
tutorial.AddStage<TutorialSequence>().AddStage<TutorialStage>();
tutorial.OnStartEvent += _branch => Console.WriteLine("Tutorial started, cost " + tutorial.GetCost());
tutorial.OnStopEvent += _branch => Console.WriteLine("Tutorial stopped");
// TryContinue raises OnStartEvent only if no stage is current, so the handlers are attached first.
tutorial.TryContinue();
// Complete calls the Owner's StateChange. Once no stage is left current, the sequence raises
// OnStopEvent and completes toward the root.
tutorial.currentStage.Complete();
((TutorialSequence) tutorial.currentStage).Stages[0].Complete();
Console.WriteLine("Tutorial complete at the root: " + root.IsComplete);

var windowObject = new GameObject("window");
windowObject.SetActive(false);
var window = windowObject.AddComponent<SampleWindow>();
var closeButton = new GameObject("close").AddComponent<Button>();
var someButton = new GameObject("some").AddComponent<Button>();
Inspector.Set(window, "closeButton", closeButton);
Inspector.Set(window, "someButton", someButton);
// Open activates the GameObject first, so the window's Awake runs before OnOpen.
window.Open();
Console.WriteLine("Window open: " + windowObject.activeSelf);
someButton.onClick.Invoke();
closeButton.onClick.Invoke();
Console.WriteLine("Window open: " + windowObject.activeSelf);

var dropObject = new GameObject("drop target");
dropObject.AddComponent<DropTargetSample>();
// GetComponent tests each component with 'is', so an interface type works.
Console.WriteLine("Drop target: " + dropObject.GetComponent<IDropTarget>().GetTarget().name);
