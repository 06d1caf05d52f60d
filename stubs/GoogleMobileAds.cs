// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): an ad stand-in with no ad
// network, so no ad fills unless a test's own call to Fill gives it one.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public AdRequest request;
        public string adUnitId;
        Reward fill;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.request = request;
            this.adUnitId = adUnitId;
        }

        /// <summary>For a test's own call only: an ad fills, carrying this reward.</summary>
        public void Fill(Reward reward) => fill = reward;

        public bool IsLoaded() => fill != null;

        public void Show()
        {
            if (fill != null) OnAdRewarded?.Invoke(this, fill);
        }
    }
}
