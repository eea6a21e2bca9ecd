/*
 * Abstract ad front end: the static methods forward reward-video requests to one instance that a
 * subclass assigns in its own Awake. Three serialized expressions turn the current player's
 * spending power into whole-number cooldown, pool size and pool refill values. The first time the
 * current player loads, a random test group is chosen, reported as a user property and saved to
 * PlayerPrefs together with the formulas. On later loads the saved formulas and group replace the
 * serialized ones.
 */
using UnityEngine;

public abstract class AdsMimenia : MonoBehaviour
{
    //инстанс должен быть заполнен в наследнике в своём Awake()
    protected static AdsMimenia instance;
    private string groupID = string.Empty;


    [ExpressionArgument("S", 0, "Player spending power")]
    [SerializeField]
    Expression cooldownTimeExp;

    /// <summary>
    /// The expression result is rounded to the nearest integer, so a result of 14399.6 gives 14400.
    /// </summary>
    public int CoolDownTime =>
        Mathf.RoundToInt((float) cooldownTimeExp.Evaluate(new Expression.Arg("S", Mimenia.SDK.Player.Current.LifeTimeValue.spendingPower )));
    
    [ExpressionArgument("S", 0, "Player spending power")]
    [SerializeField]
    Expression poolSizeExp;
    
    public int PoolSize =>
        Mathf.RoundToInt((float) poolSizeExp.Evaluate(new Expression.Arg("S", Mimenia.SDK.Player.Current.LifeTimeValue.spendingPower )));
    
    [ExpressionArgument("S", 0, "Player spending power")]
    [SerializeField]
    Expression poolRefillExp;

    public int PoolRefill =>
        Mathf.RoundToInt((float) poolRefillExp.Evaluate(new Expression.Arg("S", Mimenia.SDK.Player.Current.LifeTimeValue.spendingPower)));
    
    /// <returns>есть ли готовое видео для показа</returns>
    public static bool RewardVideoReady()
    {
        // Returns false while no subclass has assigned instance yet.
        return instance != null && instance.rewardVideoReady();
    }

    /// <param name="pOnAdsShowComplete">результат ролика</param>
    public static void ShowRewardVideo(onAdsShowComplete pOnAdsShowComplete)
    {
        // Dereferences instance directly, so a subclass must have assigned it before this is
        // called.
        instance.showRewardVideo(pOnAdsShowComplete);
    }

    protected abstract bool rewardVideoReady();

    /// <param name="pOnAdsShowComplete">результат ролика</param>
    protected abstract void showRewardVideo(onAdsShowComplete pOnAdsShowComplete);

    /// <summary>
    /// user callback
    /// </summary>
    public delegate void onAdsShowComplete(bool isOk);
    protected virtual void Awake()
    {
        // Unsubscribed after the current player's load, so the test group is set up only once per run.
        Mimenia.SDK.Player.OnAfterLoaded+= OnAfterLoad;
    }
    
    
    private void OnAfterLoad(Mimenia.SDK.Player _p, bool _first)
    {
        // Loads of players other than the current one are ignored, and the subscription stays in
        // place until the current player loads.
        if (!_p.IsCurrent())
        {
            return;
        }
        
        Mimenia.SDK.Player.OnAfterLoaded -= OnAfterLoad;

        if (_first)
        {
            // Random.value lies in [0,1], so each group gets about half of new players. The 3+1
            // group keeps the serialized pool formulas.
            if (Random.value > 0.5f)
            {
                groupID = "ads_test1_5+5";
                poolSizeExp.Formula = "5";
                poolRefillExp.Formula = "5";   
            }
            else
            {
                groupID = "ads_test1_3+1";
            }
            
            Mimenia.SDK.Plugins.Statistics.SetUserProperty("remote", groupID);
            // groupID is always non-empty at this point, so Save does write.
            Save();
        }
        else
        {
            Load();
        }
    }

    private void Load()
    {
        // Without a saved entry, the serialized formulas and the empty groupID stay as they are.
        if (!PlayerPrefs.HasKey("ads_test1"))
        {
            return;
        }

        var data = JsonObject.FromJson(PlayerPrefs.GetString("ads_test1"));
        
        // Fields missing from the stored JSON fall back to "14400", "3", "1" and an empty id.
        cooldownTimeExp.Formula = JSONHelper.Get(data, "cd", "14400");
        poolSizeExp.Formula = JSONHelper.Get(data, "pool", "3");
        poolRefillExp.Formula = JSONHelper.Get(data, "ref", "1");
        groupID = JSONHelper.Get(data, "id", string.Empty);
    }

    private void Save()
    {
        if (string.IsNullOrEmpty(groupID))
        {
            return;
        }

        var data = new JsonObject();
        data.Add("cd", cooldownTimeExp.Formula);
        data.Add("pool", poolSizeExp.Formula);
        data.Add("ref", poolRefillExp.Formula);
        data.Add("id", groupID);
            
        PlayerPrefs.SetString("ads_test1", data.ToString());
        PlayerPrefs.Save();
    }
}
