/*
 * The normal game's ads through Appodeal: an interstitial every third game over, and the rewarded
 * video, which gives GameController its extra balls once it has played to the end.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdManagerScript : MonoBehaviour, IRewardedVideoAdListener {

	void Awake () {
		Appodeal.initialize ("YOUR_APPODEAL_APP_KEY", Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		Appodeal.setRewardedVideoCallbacks (this);
	}

	public void CheckIfShowInterstitial () {
		int gameOvers = PlayerPrefs.GetInt ("InterstitialCounter") + 1;
		if (gameOvers >= 3) {
			Appodeal.show (Appodeal.INTERSTITIAL);
			gameOvers = 0;
		}
		PlayerPrefs.SetInt ("InterstitialCounter", gameOvers);
	}

	public void showRewardedVideo () {
		Appodeal.show (Appodeal.REWARDED_VIDEO);
	}

	public void onRewardedVideoFinished (int amount, string name) {
		FindObjectOfType<GameController> ().RewardedVideoCompleted ();
	}
}
