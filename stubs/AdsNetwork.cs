// Stand-in for the ad network: its reward video is always ready and every show succeeds.
public class AdsNetwork : AdsMimenia
{
    protected override void Awake()
    {
        instance = this;
        base.Awake();
    }

    protected override bool rewardVideoReady()
    {
        return true;
    }

    protected override void showRewardVideo(onAdsShowComplete pOnAdsShowComplete)
    {
        pOnAdsShowComplete(true);
    }
}
