/* Sends friends a Facebook app request that challenges them to beat a level. */
using Facebook.Unity;

public static class FBRequest
{
	public static void RequestChallenge(int level)
	{
		FB.AppRequest("I reached level " + level + " in the game. Can you beat it?", null, null, null, null, "challenge," + level, "Challenge", null);
	}
}
