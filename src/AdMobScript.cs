/*
 * Loads a rewarded video ad when the component starts, subscribes a handler that prints the
 * granted reward's type and amount, then tries to show the ad at once. If the ad is not loaded at
 * that moment, only a console notice is printed.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobScript : MonoBehaviour
{
    /// <summary>
    /// Taken from the RewardBasedVideoAd singleton in Start, so LoadRewardBasedAd and
    /// ShowRewardBasedAd must not run before Start.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;

    // Use this for initialization
    public void Start()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        LoadRewardBasedAd();
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        // Show is tried straight after LoadAd in the same Start call, and Start makes no second
        // attempt if loading has not finished.
        ShowRewardBasedAd();
    }

    public void LoadRewardBasedAd()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    public void ShowRewardBasedAd()
    {
        if (rewardBasedVideoAd.IsLoaded())
        {
            rewardBasedVideoAd.Show();
        }
        else
        {
            print("Dude, your ad's not loaded yet.");
        }
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "User rewarded with: " + amount.ToString() + " " + type);
    }

}
