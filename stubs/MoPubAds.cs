// A plain stand-in for the MoPub ad service: it logs what was asked and shows no ad.
using UnityEngine;

public static class MoPubAds
{
    public const string _interstitialOnPauseId = "interstitial-on-pause";
    public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
    public const string _interstitialOnObjectiveId = "interstitial-on-objective";

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("ads: interstitial " + adUnitId + " requested");
    }

    public static void hideBanner(bool hide)
    {
        Debug.Log("ads: banner " + (hide ? "hidden" : "shown"));
    }
}
