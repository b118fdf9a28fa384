/* Signs the player in to Google Play through Social and shows its leaderboard; logedIn holds the answer. */
using UnityEngine;

public class GooglePlayHolder : MonoBehaviour
{
	public bool logedIn;

	public void LogInGoogle()
	{
		Social.localUser.Authenticate((bool success) => {
			logedIn = success;
		});
	}

	public void Leaderboard()
	{
		Social.ShowLeaderboardUI();
	}
}
