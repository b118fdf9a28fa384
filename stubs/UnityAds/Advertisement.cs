/* Stand-in for the Unity Ads SDK: ready once initialized; an ad plays to the end at once and reports Finished. */
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			if (!initialized) Console.WriteLine("[ad] unity ads initialized");
			initialized = true;
		}

		public static bool isReady() { return initialized; }

		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("[ad] unity ads " + zone + " played to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
