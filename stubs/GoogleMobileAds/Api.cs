// Plain stand-in for the Google Mobile Ads SDK (no ad network here): loads answer at once,
// and only the members the game calls exist.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// What both kinds of ad share: a load reports at once, loaded when there is an ad unit id and failed
    /// otherwise; a shown ad is used up.
    /// </summary>
    public abstract class StandInAd
    {
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load(string adUnitId)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Ad request can't be served: no ad unit id." });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Unhook()
        {
            OnAdLoaded = null;
            OnAdFailedToLoad = null;
            OnAdClosed = null;
        }
    }

    public class InterstitialAd : StandInAd
    {
        private readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Close();
        }

        public void Destroy()
        {
            loaded = false;
            Unhook();
        }
    }

    /// <summary>
    /// One per app; it outlives scenes, so listeners must unhook themselves.
    /// </summary>
    public class RewardBasedVideoAd : StandInAd
    {
        private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        // The stand-in "watches" the whole video, so a shown ad always rewards before closing.
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            Close();
        }
    }
}
