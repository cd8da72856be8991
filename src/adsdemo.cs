using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ad glue, on the "SceneManager" object: loads and shows the interstitial and the
/// rewarded video, and turns the SDK's events into plain callbacks.
/// </summary>
public class adsdemo : MonoBehaviour
{
    // Google's published sample ad unit ids for Android. An empty id makes the load fail.
    public string InterstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
    public string RewardedAdUnitId = "ca-app-pub-3940256099942544/5224354917";

    private InterstitialAd interstitial;
    private Action interstitialClosed;

    private Action<string> rewardLoaded;
    private Action<string> rewardFailed;
    private Action<bool> rewardDone;
    private bool rewarded;

    // RewardBasedVideoAd.Instance outlives scenes, so only an enabled adsdemo listens to it.
    void OnEnable()
    {
        RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
        ad.OnAdLoaded += HandleRewardLoaded;
        ad.OnAdFailedToLoad += HandleRewardFailedToLoad;
        ad.OnAdRewarded += HandleRewarded;
        ad.OnAdClosed += HandleRewardClosed;
    }

    void OnDisable()
    {
        RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
        ad.OnAdLoaded -= HandleRewardLoaded;
        ad.OnAdFailedToLoad -= HandleRewardFailedToLoad;
        ad.OnAdRewarded -= HandleRewarded;
        ad.OnAdClosed -= HandleRewardClosed;
    }

    public void RequestInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(InterstitialAdUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public bool hasInterstitial()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    /// <summary>
    /// Shows the loaded interstitial and calls onClosed once it closes; with none loaded, calls
    /// onClosed at once.
    /// </summary>
    public void ShowInterstitial(Action onClosed)
    {
        if (!hasInterstitial())
        {
            if (onClosed != null)
                onClosed();
            return;
        }
        interstitialClosed = onClosed;
        interstitial.Show();
    }

    void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("Interstitial loaded");
    }

    void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial failed to load: " + args.Message);
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Action onClosed = interstitialClosed;
        interstitialClosed = null;
        if (onClosed != null)
            onClosed();
    }

    /// <summary>
    /// Loads a rewarded video; exactly one of onLoaded or onFailed is called with a message.
    /// </summary>
    public void RequestRewardBasedVideo(Action<string> onLoaded, Action<string> onFailed)
    {
        rewardLoaded = onLoaded;
        rewardFailed = onFailed;
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), RewardedAdUnitId);
    }

    /// <summary>
    /// Shows the loaded rewarded video; onDone(true) only if it rewarded before closing. With none
    /// loaded, calls onDone(false) at once.
    /// </summary>
    public void ShowRewardBasedVideo(Action<bool> onDone)
    {
        if (!RewardBasedVideoAd.Instance.IsLoaded())
        {
            if (onDone != null)
                onDone(false);
            return;
        }
        rewardDone = onDone;
        rewarded = false;
        RewardBasedVideoAd.Instance.Show();
    }

    // The callbacks are cleared before they run, so each request or show answers only once.
    void HandleRewardLoaded(object sender, EventArgs args)
    {
        Action<string> onLoaded = rewardLoaded;
        rewardLoaded = null;
        rewardFailed = null;
        if (onLoaded != null)
            onLoaded("Rewarded video loaded");
    }

    void HandleRewardFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Action<string> onFailed = rewardFailed;
        rewardLoaded = null;
        rewardFailed = null;
        if (onFailed != null)
            onFailed(args.Message);
    }

    void HandleRewarded(object sender, Reward reward)
    {
        rewarded = true;
    }

    void HandleRewardClosed(object sender, EventArgs args)
    {
        Action<bool> onDone = rewardDone;
        bool ok = rewarded;
        rewardDone = null;
        rewarded = false;
        if (onDone != null)
            onDone(ok);
    }
}
