/*
 * Fetches the player's profile, friends and scores from the Facebook graph into GameStateManager.
 * The profile ends with CallUIRedraw, which clears the loading state that the login set.
 */
using System.Collections.Generic;
using Facebook.Unity;

public static class FBGraph
{
	public static void GetPlayerInfo()
	{
		// The profile and picture requests are chained: a profile error returns before the picture
		// request is made, so GameStateManager.CallUIRedraw is not reached on that path.
		FB.API("/me?fields=id,first_name", HttpMethod.GET, result =>
		{
			if (result.Error != null) return;
			GameStateManager.MyID = result.ResultDictionary["id"] as string;
			GameStateManager.Username = result.ResultDictionary["first_name"] as string;
			FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, picture =>
			{
				GameStateManager.UserTexture = picture.Texture;
				GameStateManager.CallUIRedraw();
			});
		});
	}

	public static void GetFriends()
	{
		FB.API("/me/friends?fields=id,first_name", HttpMethod.GET, result =>
		{
			// On an error Friends keeps its earlier value, and the `as` cast gives null when
			// "data" is not a List<object>.
			if (result.Error == null) GameStateManager.Friends = result.ResultDictionary["data"] as List<object>;
		});
	}

	public static void GetScores()
	{
		FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, result =>
		{
			if (result.Error != null) return;
			var scores = result.ResultDictionary["data"] as List<object>;
			GameStateManager.Scores = scores;
			// The comparison uses whatever MyID holds when this answer arrives, so it can match
			// the player only once GetPlayerInfo's profile answer has set MyID. If several entries
			// match, the last one sets HighScore.
			foreach (object entry in scores)
			{
				var score = (Dictionary<string, object>)entry;
				var user = (Dictionary<string, object>)score["user"];
				// Convert.ToInt32 accepts the score whether the parsed JSON gives a long, a double
				// or a string.
				if ((string)user["id"] == GameStateManager.MyID) GameStateManager.HighScore = System.Convert.ToInt32(score["score"]);
			}
		});
	}
}
