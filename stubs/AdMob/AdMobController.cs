/* Stand-in for the AdMob plugin's controller component: interstitials load at once and show to the end, printing a line each. */
using UnityEngine;

public class AdMobController : MonoBehaviour
{
	bool loaded;

	public void RequestInterstitial()
	{
		loaded = true;
		System.Console.WriteLine("[ad] admob interstitial loaded");
	}

	public void ShowInterstitial()
	{
		System.Console.WriteLine(loaded ? "[ad] admob interstitial shown" : "[ad] admob interstitial not loaded");
		loaded = false;
	}
}
