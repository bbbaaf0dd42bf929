/*
 * Provider that reports ads as always ready and only logs a message; it never calls OnFinalizeAd,
 * so stored callbacks don't run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PCBuild : AdsProviderBase
{
    public PCBuild() : base()
    {

    }

    public override void Initialize()
    {

    }

    public override bool IsRewardedVideoAdReady()
    {
        return true;
    }

    public override bool IsVideoAdReady()
    {
        return true;
    }

    public override void ShowVideoAd()
    {
        Debug.Log("There will be shown video ad");
    }
}
