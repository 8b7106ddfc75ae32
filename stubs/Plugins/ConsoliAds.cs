// Stands in for the ConsoliAds SDK (ad mediation). A small working replacement written from the
// game's calls: each ad call prints what it would show and returns at once; no ad is shown.
using System;

public class ConsoliAds
{
    static readonly ConsoliAds instance = new ConsoliAds();

    public static ConsoliAds Instance { get { return instance; } }

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("[ConsoliAds] interstitial for placement " + sceneIndex + " (not shown)");
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Console.WriteLine("[ConsoliAds] rewarded video for placement " + sceneIndex + " (not shown)");
    }
}

public static class ConsoliGSSUtills
{
    public static void showRewardedVideo()
    {
        Console.WriteLine("[ConsoliAds] rewarded video (not shown)");
    }
}
