/*
 * These tests drive the "MainMenu" scene: the bottom buttons, login through GameMenu and the
 * answers to its alert, the offline leaderboard, and the score fetch. They watch panels through
 * MainMenuScript's GameObjects and read the printed log for animations, requests and failures.
 * GameStateManager.isLoadingScores is set by hand to hold the leaderboard or the fetch in a
 * loading state, and cleared again to let it go on. The profile name comes from the FB_USER
 * environment variable.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static MainMenuScript Menu() { return Camera.main.GetComponent<MainMenuScript>(); }

	[Fact]
	public void LoginShowsTheCutNameAndTheLoggedInButtonsOnceTheProfileIsIn()
	{
		// The earlier FB_USER value is saved here and restored in finally, so other tests see it
		// unchanged.
		string user = Environment.GetEnvironmentVariable("FB_USER");
		Environment.SetEnvironmentVariable("FB_USER", "Maximilian Alexander Bartholomew");
		try
		{
			using var play = new Play("MainMenu");
			MainMenuScript menu = Menu();
			play.Run("wait 0.1", "click GameMenu.OnLoginClick", "alert 1");
			// The loading text stays up until the profile has arrived.
			Assert.Equal("Loading...", play.Shown("LoadingText"));
			play.Run("wait 0.1", "click MainMenuScript.LeaderboardButton", "wait 0.2");
			Assert.Equal("", play.Shown("LoadingText"));
			// The long name is cut to its first 18 characters, "Maximilian Alexand", followed by
			// "...".
			Assert.Equal("Maximilian Alexand...", play.Shown("ime"));
			Assert.False(menu.fbInMenu.activeSelf);
			Assert.True(menu.inviteFriendmenu.activeSelf);
			Assert.True(menu.logout.activeSelf);
			Assert.False(menu.connectfacebook.activeSelf);
		}
		finally { Environment.SetEnvironmentVariable("FB_USER", user); }
	}

	[Fact]
	public void BottomButtonsSwitchPanelsAfterTheirAnimationsAndIgnoreThePanelShown()
	{
		using var play = new Play("MainMenu");
		MainMenuScript menu = Menu();
		play.Run("wait 0.1");
		// Home, pressed while the home panel is shown, prints nothing. Settings starts
		// HomeMenuOut, and both panels stay active until it ends.
		string log = play.Run("click MainMenuScript.HomeButton", "click MainMenuScript.SettingsButton");
		Assert.DoesNotContain("Bottom Home Button", log);
		Assert.Contains("[anim] homeMenu.Play(HomeMenuOut)", log);
		Assert.True(menu.homeMenu.activeSelf && menu.settingsMenu.activeSelf);
		play.Run("wait 0.1");
		Assert.False(menu.homeMenu.activeSelf);
		Assert.True(menu.connectfacebook.activeSelf && !menu.logout.activeSelf);

		// Over 0.5 s the pressed button's RotatableObject turns, so its z angle falls, while
		// Home's stays put.
		Transform pressed = menu.settingsButton.transform.Find("RotatableObject"), home = menu.homeButton.transform.Find("RotatableObject");
		float pressedAngle = pressed.eulerAngles.z, homeAngle = home.eulerAngles.z;
		play.Run("wait 0.5");
		Assert.True(pressed.eulerAngles.z < pressedAngle);
		Assert.Equal(homeAngle, home.eulerAngles.z);

		// Two presses within 0.1 s end on Home, with the play options shown and the settings and
		// multiplayer panels hidden.
		play.Run("click MainMenuScript.MultiplayerButton", "click MainMenuScript.HomeButton", "wait 0.1");
		Assert.True(menu.homeMenu.activeSelf && menu.playOptions.activeSelf);
		Assert.False(menu.settingsMenu.activeSelf || menu.multiplayerOptions.activeSelf);
	}

	[Fact]
	public void CancelledLoginBringsTheLoginButtonBackAndFetchesNothing()
	{
		using var play = new Play("MainMenu");
		GameMenu game = Menu().gameMenu;
		play.Run("wait 0.1", "click GameMenu.OnLoginClick");
		// The login button is disabled while the login dialog is pending.
		Assert.False(game.LoginButton.interactable);
		// "alert 2" cancels the login: the log shows the failure and no graph request is made.
		string log = play.Run("alert 2", "wait 0.1");
		Assert.Contains("LogIn Failed", log);
		Assert.DoesNotContain("graph", log);
		Assert.True(game.LoginButton.interactable && game.LoginButton.gameObject.activeSelf);
		Assert.False(game.InviteFriendButton.gameObject.activeSelf || Menu().logout.activeSelf);
	}

	[Fact]
	public void OfflineLeaderboardWaitsForScoresThenShowsTheSavedBestOrLevel1ForANewPlayer()
	{
		using var play = new Play("MainMenu");
		// A new player's leaderboard shows 0 and Level 1, and level 1 is saved as the best level.
		play.Run("wait 0.1", "click MainMenuScript.LeaderboardButton", "wait 0.2");
		Assert.Equal("0", play.Shown("score"));
		Assert.Equal("Level 1", play.Shown("level"));
		Assert.Equal("1", play.Pref("100BallzOfflineBestLevel"));

		PlayerPrefs.SetInt("100BallzOfflineBestScore", 250);
		PlayerPrefs.SetInt("100BallzOfflineBestLevel", 7);
		play.Start("MainMenu");
		MainMenuScript menu = Menu();
		// While scores are loading, the leaderboard stays closed for 4.2 s, showing the loading
		// text and the exit button.
		GameStateManager.isLoadingScores = true;
		play.Run("wait 0.1", "click MainMenuScript.LeaderboardButton", "wait 4.2");
		Assert.False(menu.leaderboardMenu.activeSelf);
		Assert.Equal("Loading...", play.Shown("LoadingText"));
		GameObject exit = UnityEngine.Object.FindObjectOfType<Rotate>().button;
		Assert.True(exit.activeSelf);
		// Once loading ends, the saved best appears within 0.2 s in place of the home panel.
		GameStateManager.isLoadingScores = false;
		play.Run("wait 0.2");
		Assert.Equal("250", play.Shown("score"));
		Assert.Equal("Level 7", play.Shown("level"));
		Assert.False(menu.homeMenu.activeSelf);
		play.Run("click GameMenu.Return");
		Assert.Equal("", play.Shown("LoadingText"));
		Assert.False(exit.activeSelf);

		// A Return pressed during loading cancels the wait, so the leaderboard never opens after
		// loading ends and Home stays shown.
		GameStateManager.isLoadingScores = true;
		play.Run("click MainMenuScript.HomeButton", "wait 0.1", "click MainMenuScript.LeaderboardButton", "wait 0.1", "click GameMenu.Return");
		GameStateManager.isLoadingScores = false;
		play.Run("wait 0.2");
		Assert.False(menu.leaderboardMenu.activeSelf);
		Assert.True(menu.homeMenu.activeSelf);
	}

	[Fact]
	public void ScoresAreFetchedOnceAGameOnlyWhenLoggedInAndNotLoading()
	{
		using var play = new Play("MainMenu");
		play.Run("wait 0.1", "click GameMenu.OnLoginClick", "alert 1", "wait 0.1");
		GameStateManager.isLoadingScores = true;
		// Neither call fetches while loading, with OnPlayClicked between them.
		string skipped = play.Run("click GameMenu.UpdateScores", "click GameMenu.OnPlayClicked", "click GameMenu.UpdateScores");
		GameStateManager.isLoadingScores = false;
		// Of two calls after loading ends, exactly one hits "/app/scores". After logout, even a
		// new game's update fetches nothing.
		string fetched = play.Run("click GameMenu.UpdateScores", "click GameMenu.UpdateScores");
		skipped += play.Run("click MainMenuScript.Loggout", "click GameMenu.OnPlayClicked", "click GameMenu.UpdateScores");
		Assert.DoesNotContain("/app/scores", skipped);
		Assert.Single(Regex.Matches(fetched, "/app/scores"));
	}
}
