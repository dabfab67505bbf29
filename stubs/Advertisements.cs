// Stand-in for the mobile ads plug-in: shows no ads, prints one line for each call, and keeps the
// consent and the removal of ads in PlayerPrefs.
using System;
using UnityEngine;

public enum BannerPosition
{
    BOTTOM
}

public enum BannerType
{
    SmartBanner
}

public class Advertisements
{
    public static Advertisements Instance = new Advertisements();

    private bool initialized;

    public bool UserConsentWasSet()
    {
        return PlayerPrefs.HasKey("AdsConsent");
    }

    public void SetUserConsent(bool accept)
    {
        PlayerPrefs.SetInt("AdsConsent", accept ? 1 : 0);
        Console.WriteLine(accept ? "Ads: consent to personalised ads" : "Ads: consent to non-personalised ads");
    }

    public void Initialize()
    {
        initialized = true;
        Console.WriteLine("Ads: initialized");
    }

    public void ShowBanner(BannerPosition position, BannerType type)
    {
        Console.WriteLine(AdsRemoved() ? "Ads: no banner, ads removed" : "Ads: banner " + position + " " + type);
    }

    public void HideBanner()
    {
        Console.WriteLine("Ads: banner hidden");
    }

    public void ShowInterstitial()
    {
        Console.WriteLine(AdsRemoved() ? "Ads: no interstitial, ads removed" : "Ads: interstitial");
    }

    public bool IsRewardVideoAvailable()
    {
        return initialized;
    }

    /// <summary>
    /// Calls completeMethod at once, before returning, with true whenever Initialize has run. A
    /// real ad network calls back only after the video closes.
    /// </summary>
    public void ShowRewardedVideo(Action<bool> completeMethod)
    {
        bool shown = IsRewardVideoAvailable();
        Console.WriteLine(shown ? "Ads: rewarded video watched" : "Ads: no rewarded video");
        completeMethod(shown);
    }

    public void RemoveAds(bool remove)
    {
        PlayerPrefs.SetInt("AdsRemoved", remove ? 1 : 0);
        Console.WriteLine(remove ? "Ads: removed" : "Ads: restored");
    }

    private bool AdsRemoved()
    {
        return PlayerPrefs.GetInt("AdsRemoved") == 1;
    }
}
