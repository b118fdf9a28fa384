/*
 * The ads and the rate-the-game prompt of the classic and battle modes. Interstitials go through
 * the AdMob controller on the same object, rewarded videos through Unity Ads; rewardedVideoAd
 * names the ready video's zone and is null while none is ready. A video played to the end gives
 * the classic game its extra balls.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AppManager : MonoBehaviour
{
    public string rewardedVideoAd;
    AdMobController adMob;

    void Awake()
    {
        adMob = GetComponent<AdMobController>();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    void Start()
    {
        RequestVideoAds();
    }

    /// <summary>On the third start, asks once to rate the game and opens the store page on yes.</summary>
    public static void CheckForRateMyApp()
    {
        int starts = PlayerPrefs.GetInt("RateMyAppStarts") + 1;
        PlayerPrefs.SetInt("RateMyAppStarts", starts);
        if (starts == 3)
        {
            MobileNative.Alert("Enjoying the game?", "Please take a moment to rate it.", "Rate", delegate ()
            {
                Application.OpenURL("market://details?id=com.example.game100balls");
            }, "No, thanks", null);
        }
    }

    public void Showit()
    {
        adMob.ShowInterstitial();
    }

    public void RequestInterstitial()
    {
        adMob.RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        adMob.ShowInterstitial();
    }

    public void RequestVideoAds()
    {
        rewardedVideoAd = Advertisement.isReady() ? "rewardedVideo" : null;
    }

    public void ShowVideo()
    {
        string zone = rewardedVideoAd;
        rewardedVideoAd = null;
        Advertisement.Show(zone, new ShowOptions
        {
            resultCallback = result =>
            {
                RequestVideoAds();
                if (result == ShowResult.Finished)
                {
                    FindObjectOfType<ClassicGameController>().RewardedVideoCompleted();
                }
            }
        });
    }
}
