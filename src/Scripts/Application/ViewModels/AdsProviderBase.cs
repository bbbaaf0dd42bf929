/*
 * Base class for ad providers: it tracks whether an ad is showing and runs a one-shot completion
 * callback.
 */
using System;

public abstract class AdsProviderBase
{
    public Action FinalizeAd;
    protected bool IsBeingShown;

    public virtual void Initialize()
    {
        IsBeingShown = false;
    }

    public void OnFinalizeAd()
    {
        IsBeingShown = false;

        if (FinalizeAd != null)
        {
            FinalizeAd();
            // Cleared after it runs, so the callback fires at most once per assignment.
            FinalizeAd = null;
        }
    }

    public abstract void ShowVideoAd();

    public abstract bool IsVideoAdReady();

    public abstract bool IsRewardedVideoAdReady();

}
