/*
 * Provider backed by Unity Ads. It shows the plain video placement, IsBeingShown blocks
 * overlapping shows, and the completion action runs only on a finished view.
 */
using UnityEngine.Advertisements;

public class UnityAds : AdsProviderBase
{
    private const string RewardedVideoId = "rewardedVideo";
    private const string VideoId = "video";

    public UnityAds() : base()
    {

    }

    public override void ShowVideoAd()
    {
        // Returns silently when the placement isn't loaded or another ad is showing, and leaves
        // any stored callback unrun.
        if (!IsVideoAdReady())
        {
            return;
        }

        IsBeingShown = true;

        ShowOptions opts = new ShowOptions
        {
            resultCallback = HandleShowResult            
        };
        Advertisement.Show(VideoId, opts);
    }

    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady(RewardedVideoId) && !IsBeingShown;
    }

    public override bool IsVideoAdReady()
    {
        return Advertisement.IsReady(VideoId) && !IsBeingShown;
    }

    private void HandleShowResult(ShowResult result)
    {
        IsBeingShown = false;

        switch (result)
        {
            case ShowResult.Finished:
                OnFinalizeAd();
                break;
            // Skipped and failed results only clear the flag; FinalizeAd stays set until it is
            // replaced or a later ad finishes.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
