/* Shares the player's offline best score on Facebook. */
using System;
using Facebook.Unity;

public static class FBShare
{
	public static void ShareBrag()
	{
		FB.ShareLink(new Uri("https://download.example/100balls"), "The game",
			"I scored " + GameStateManager.highScoreOffline + " points in the game. Can you beat it?", null, null);
	}
}
