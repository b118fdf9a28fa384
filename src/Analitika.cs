/*
 * The game's analytics entry point: forwards screens and events to the GoogleAnalyticsV3
 * component on the "GAv3" object, which outlives scene loads.
 */
using UnityEngine;

public static class Analitika
{
	static GoogleAnalyticsV3 Tracker()
	{
		return GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
	}

	public static void LogEvent(string category, string action, string label, long value)
	{
		Tracker().LogEvent(category, action, label, value);
	}

	public static void LogScreen(string name)
	{
		Tracker().LogScreen(name);
	}
}
