/*
 * A singleton that forwards ad calls to a provider object. Initialize must run first, because
 * AdsProvider stays null until it does.
 */
using System;
public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    private AdsProviderBase AdsProvider;

    private event EventHandler FinalizeAd;

    private AdsManager() { }

    public void Initialize(AdsProvider adsProvider)
    {
        SetAdsProvider(adsProvider);
        AdsProvider.Initialize();
    }

    public void ShowVideoAd()
    {
        AdsProvider.ShowVideoAd();
    }

    public void ShowVideoAd(Action action)
    {
        // The callback is stored on the provider, which runs it once the ad finishes.
        AdsProvider.FinalizeAd = action;
        ShowVideoAd();
    }

    public bool IsRewardedVideoAdReady()
    {
        return AdsProvider.IsRewardedVideoAdReady();
    }

    public bool IsVideoAdReady()
    {
        return AdsProvider.IsVideoAdReady();
    }

    private void SetAdsProvider(AdsProvider adsProvider)
    {
        AdsProvider = new UnityAds();
    }
}

public enum AdsProvider
{
    UnityAds = 0
}
