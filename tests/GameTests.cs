/*
 * These tests play the "Game" scene. Doors are opened and closed with click commands, but scoring
 * and losing call OnTriggerEnter2D directly through Runtime.Send, on a cup or on the controller.
 * Results are read from shown texts, prefs, the controller's GameObjects and the static
 * GameStateManager counters. NewGame opens the doors by default, and Released tells a dropped ball
 * from a held one by its Rigidbody2D.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Passing false stops before the doors are opened, for the test that checks the "Tap to begin"
	/// prompt and the first release.
	/// </summary>
	static Play NewGame(bool openDoors = true)
	{
		var play = new Play("Game");
		play.Run("wait 0.1");
		if (openDoors) play.Run("click GameController.OpenDoors", "wait 1");
		return play;
	}

	static GameController Game { get { return Object.FindObjectOfType<GameController>(); } }

	static void Score(int count)
	{
		// Every hit uses the first "Cup0(Clone)" and the same "Ball (1)".
		CupScriptNormal cup = GameObject.Find("Cup0(Clone)").GetComponent<CupScriptNormal>();
		GameObject ball = GameObject.Find("Ball (1)");
		for (int i = 0; i < count; i++)
		{
			// The tag is reset before each send, so every send presents a collider tagged "Ball",
			// whatever an earlier send changed.
			ball.tag = "Ball";
			Runtime.Send(cup, "OnTriggerEnter2D", ball.GetComponent<Collider2D>());
		}
	}

	/// <summary>
	/// Sends balls first to first + count - 1 into the controller's zone, so Lose(21, 100) sends
	/// Ball (21) through Ball (120).
	/// </summary>
	static void Lose(int first, int count)
	{
		for (int i = first; i < first + count; i++)
			Runtime.Send(Game, "OnTriggerEnter2D", GameObject.Find("Ball (" + i + ")").GetComponent<Collider2D>());
	}

	/// <summary>
	/// A ball counts as released once its body is no longer kinematic.
	/// </summary>
	static bool Released(int ball) { return !GameObject.Find("Ball (" + ball + ")").GetComponent<Rigidbody2D>().isKinematic; }

	[Fact]
	public void PlaysFromTheFirstOpenDoorsToGameOverSavingTheBestScoreAndLevelAndRestartsAFreshRound()
	{
		using var play = NewGame(false);
		Assert.Equal("Tap to begin", play.Shown("clickToBeginText"));
		string started = play.Run("click GameController.OpenDoors", "wait 1");
		Assert.Contains("[anim] homeButton.Play()", started);
		// After the first door opening, ball 40 has dropped and ball 41 is still held.
		Assert.True(Released(40));
		Assert.False(Released(41));
		Assert.Equal("", play.Shown("clickToBeginText"));
		GameController game = Game;
		Assert.True(game.doorClosed.activeSelf);
		play.Run("click GameController.OpenDoors");
		Assert.True(game.doorOpened.activeSelf && !game.doorClosed.activeSelf);
		play.Run("click GameController.CloseDoors", "wait 2");
		Assert.True(game.doorClosed.activeSelf && !game.doorOpened.activeSelf);
		// Two seconds after the doors close, two Cup0 clones exist.
		Assert.Equal(2, Runtime.Objects.Count(o => o.name == "Cup0(Clone)"));

		Score(20);
		Lose(21, 100);
		// The game-over score stays blank until the rewarded-video offer is skipped.
		Assert.Equal("", play.Shown("gameOverScoreText"));
		play.Run("click GameController.SkipRewardedVideo", "wait 1");
		Assert.Equal("20", play.Shown("gameOverScoreText"));
		Assert.Equal("Level 2", play.Shown("gameOverLevelText"));
		Assert.Equal("20", play.Shown("gameOverBestScoreText"));
		Assert.Equal("Level 2", play.Shown("gameOverBestLevelText"));
		Assert.Equal("20", play.Pref("100BallzOfflineBestScore"));
		Assert.Equal("2", play.Pref("100BallzOfflineBestLevel"));

		// Restart loads "2 Game" and resets the score to 0 and the lives to 100, while the level
		// best stays at 2.
		Assert.Contains("[scene] load 2 Game", play.Run("click GameController.Restart", "wait 1"));
		Assert.Equal(0, GameStateManager.Score);
		Assert.Equal(100, GameStateManager.LivesRemaining);
		Assert.Equal(2, GameStateManager.highLevelOffline);
	}

	[Fact]
	public void ALoggedInPlayerBeatingALowOnlineBestKeepsTheHigherSavedOfflineBest()
	{
		using var play = new Play("MainMenu");
		// "alert 1" takes the login dialog's first answer, which logs the player in.
		play.Run("wait 0.1", "click GameMenu.OnLoginClick", "alert 1", "wait 0.1");
		PlayerPrefs.SetInt("100BallzOfflineBestScore", 50);
		play.Start("Game");
		// The online best is set after the scene starts and is lower than both this game's 20 and
		// the saved 50.
		GameStateManager.HighScore = 10;
		play.Run("wait 0.1", "click GameController.OpenDoors", "wait 1");
		Score(20);
		Lose(21, 100);
		play.Run("click GameController.SkipRewardedVideo", "wait 1");
		Assert.Equal("50", play.Pref("100BallzOfflineBestScore"));
		Assert.Equal("50", play.Shown("gameOverBestScoreText"));
	}

	[Fact]
	public void LevelRisesAfter20Then25Then30BallsUpTo31SpeedingTheCupsAndAddingAColourLeavingEvenLevels()
	{
		using var play = NewGame();
		// The colour counter is a private instance field, so the test reads it by reflection.
		FieldInfo colour = typeof(GameController).GetField("color", BindingFlags.NonPublic | BindingFlags.Instance);
		Rigidbody2D cup = GameObject.Find("Cup0(Clone)").GetComponent<Rigidbody2D>();
		Score(19);
		Assert.Equal("Level 1", play.Shown("levelText"));
		Score(1);
		Assert.Equal("Level 2", play.Shown("levelText"));
		// At level 2 the cup moves left at 1.6.
		Assert.Equal(-1.6f, cup.velocity.x, 3);
		Assert.Equal(0, colour.GetValue(Game));
		Score(24);
		Assert.Equal("Level 2", play.Shown("levelText"));
		Score(1);
		// Level 3 is reached after 45 balls and advances the colour from 0 to 1. Level 4, after 75
		// balls, leaves it at 1.
		Assert.Equal(1, colour.GetValue(Game));
		Score(30);
		Assert.Equal("Level 4", play.Shown("levelText"));
		Assert.Equal(1, colour.GetValue(Game));
		Score(3000 - 75); // level 31 takes 2775 balls, a level 32 would take 2945
		Assert.Equal("Level 31", play.Shown("levelText"));
		// At level 31 the colour reads 14 and the cup speed is 4.5.
		Assert.Equal(14, colour.GetValue(Game));
		Assert.Equal(-4.5f, cup.velocity.x, 3);
	}

	[Fact]
	public void MultiplierGrowsEvery20BallsReachesTheCupsAndFallsBackTo1WhenABallIsLost()
	{
		using var play = NewGame();
		Image bar = Game.multipleBar.GetComponent<Image>();
		Score(19);
		// Each ball adds 1/20 to the bar, so 19 balls fill it to 0.95.
		Assert.Equal(0.95f, bar.fillAmount, 3);
		Assert.Equal("x1", play.Shown("multiplierText"));
		Score(1);
		Assert.Equal("x2", play.Shown("multiplierText"));
		Assert.Equal(0f, bar.fillAmount);
		Score(1);
		// The twentieth ball raises the multiplier to x2 and empties the bar. The twenty-first
		// ball scores 2, giving 20 + 2 = 22.
		Assert.Equal("22", play.Shown("scoreText"));
		Assert.Equal(22, GameStateManager.Score);
		// Losing Ball (21) drops the multiplier back to x1, so the next ball adds only 1, giving
		// 23.
		Lose(21, 1);
		Assert.Equal("x1", play.Shown("multiplierText"));
		Score(1);
		Assert.Equal("23", play.Shown("scoreText"));
	}

	[Fact]
	public void ALostBallCountsDownBallsAndLivesAndReleasesTheNextBallWithTheSoundSetting()
	{
		using var play = NewGame();
		Score(1);
		// Ball (1) has just scored, so losing it leaves the count at 100. Losing Ball (2) takes it
		// to 99 and releases ball 41.
		Lose(1, 1);
		Assert.Equal("100", play.Shown("ballsText"));
		// Sound is toggled between the two losses, so ball 41 drops with its audio off while ball
		// 40 keeps it on.
		play.Run("click GameController.SoundButton");
		Lose(2, 1);
		Assert.Equal("99", play.Shown("ballsText"));
		Assert.Equal(99, GameStateManager.LivesRemaining);
		Assert.True(Released(41));
		Assert.False(Released(42));
		Assert.False(GameObject.Find("Ball (41)").GetComponent<AudioSource>().enabled);
		Assert.True(GameObject.Find("Ball (40)").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void TheFirstGameOverOffersTheVideoWhichGives40BallsAndRestartsTheDropOnce()
	{
		using var play = NewGame();
		// The first time all 100 balls are lost, the rewarded-video offer appears instead of the
		// game-over panel.
		Lose(1, 100);
		Assert.True(Game.rewardedVideoUI.activeSelf);
		Assert.False(Game.gameOverUI.activeSelf);
		Assert.Contains("[ad] appodeal rewarded video played to the end", play.Run("click GameController.PlayRewardedVideo"));
		Assert.Equal("40", play.Shown("ballsText"));
		Assert.Equal(40, GameStateManager.LivesRemaining);
		Assert.NotNull(GameObject.Find("ExtraBalls(Clone)"));
		play.Run("wait 1");
		// One second later ball 40 of the spawned ExtraBalls has dropped, and the balls text is
		// visible.
		GameObject extra = GameObject.Find("Ball (40)");
		Assert.Equal("ExtraBalls(Clone)", extra.transform.parent.name);
		Assert.False(extra.GetComponent<Rigidbody2D>().isKinematic);
		Assert.NotEqual(0f, Game.ballsText.color.a);
		// Losing the 40 extra balls goes straight to game over without a second offer, with a
		// score of 0.
		Lose(1, 40);
		Assert.True(Game.gameOverUI.activeSelf);
		Assert.Equal("0", play.Shown("gameOverScoreText"));
	}
}
