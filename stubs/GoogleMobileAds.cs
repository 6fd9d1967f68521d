// A plain stand-in for the Google Mobile Ads plug-in, not the ad service: there is no ad server, so
// a load succeeds at once, and Show shows a loaded ad once per load by printing one line.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class Ad
    {
        string loadedAdUnitId;

        protected void Load(string adUnitId) => loadedAdUnitId = adUnitId;

        public void Show()
        {
            if (loadedAdUnitId == null) return;
            Console.WriteLine("Ad shown: " + GetType().Name + " " + loadedAdUnitId);
            loadedAdUnitId = null;
        }
    }

    public class InterstitialAd : Ad
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
    }
}
