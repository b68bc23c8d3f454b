// Stand-in for the ConsoliAds ad service: shows no ad, only prints which interstitial would show.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new();

    public void initialize(bool userConsent) => Engine.Log("ads: initialised (stand-in, no ads are shown)");

    public void ShowInterstitial(int sceneIndex) => Engine.Log($"ads: interstitial {sceneIndex} would show");
}
