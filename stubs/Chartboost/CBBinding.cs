/* Stand-in for the Chartboost ad SDK: caching and showing an interstitial print a line. */
using System;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void cacheInterstitial(string location) { Console.WriteLine("[ad] chartboost interstitial cached at " + location); }
		public static void showInterstitial(string location) { Console.WriteLine("[ad] chartboost interstitial shown at " + location); }
	}
}
