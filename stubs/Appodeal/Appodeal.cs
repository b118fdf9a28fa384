/* Stand-in for the Appodeal ad SDK: ads are loaded once initialized; a rewarded video plays to the end and tells its listener. */
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoFinished(int amount, string name);
	}
}

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;
		static int initializedTypes;
		static IRewardedVideoAdListener listener;

		public static void initialize(string appKey, int adTypes)
		{
			initializedTypes |= adTypes;
			Console.WriteLine("[ad] appodeal initialized");
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) { listener = rewardedVideoListener; }

		/// <summary>
		/// Any initialized type counts as loaded at once, while the real SDK loads ads after
		/// initialize and may report false.
		/// </summary>
		public static bool isLoaded(int adType) { return (initializedTypes & adType) == adType; }

		public static bool show(int adType)
		{
			if (!isLoaded(adType)) return false;
			Console.WriteLine(adType == REWARDED_VIDEO ? "[ad] appodeal rewarded video played to the end" : "[ad] appodeal interstitial shown");
			if (adType == REWARDED_VIDEO && listener != null) listener.onRewardedVideoFinished(1, "balls");
			return true;
		}
	}
}
