// Stand-in for the ConsoliAds ad service: it shows no ad and pays nothing. Each request prints one
// line; after a rewarded video it raises the completed event.
using System;

namespace ConsoliDLL
{
    public enum ConsoliAdsState { MapLevelSelect }
    public enum ConsoliAdsVideoState { MapLevelSelectVideo }
}

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance => instance ??= new ConsoliAds();

    public static event Action onRewardedVideoAdCompletedEvent;

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("[ad] interstitial " + sceneIndex);
    }

    public void ShowInterstitial(ConsoliDLL.ConsoliAdsState state)
    {
        Console.WriteLine("[ad] interstitial " + state);
    }

    public void ShowRewardedVideo(ConsoliDLL.ConsoliAdsVideoState state)
    {
        Console.WriteLine("[ad] rewarded video " + state);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
