/* Stand-in for the Google Analytics plugin's component: it outlives scene loads; screens and events print a line. */
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void LogScreen(string title) { System.Console.WriteLine("[analytics] screen " + title); }

	public void LogEvent(string category, string action, string label, long value)
	{
		System.Console.WriteLine("[analytics] event " + category + " / " + action + " / " + label + " / " + value);
	}
}
