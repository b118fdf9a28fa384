/* Logs the game's Facebook app events: a launch, and a finished game with its score. */
using Facebook.Unity;

public static class FBAppEvents
{
	public static void LaunchEvent()
	{
		FB.LogAppEvent("fb_mobile_activate_app", null, null);
	}

	public static void GameComplete(int score)
	{
		FB.LogAppEvent("GameComplete", score, null);
	}
}
