/*
 * Plays the classic mode through scripted commands and checks its scoring, level thresholds, ball
 * queue, multiplier, rewarded-video offers and restart dialog. Each test opens a Play on the main
 * menu and starts a round through Started. It then feeds Run commands: "trigger <zone> <ball>"
 * sends a ball into a cup or the camera, "click Type.Method" presses a button, "wait <seconds>"
 * lets time pass and "alert <button>" answers a dialog. Run returns the printed output, which the
 * asserts search, while Shown and Pref read on-screen text and saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicTests
{
	/// <summary>
	/// Yields each ball's command the given number of times before moving to the next ball, so
	/// Balls("Cup1", 1, 2, 2) gives Ball (1) twice, then Ball (2) twice; a last below first - 1
	/// makes Enumerable.Range throw.
	/// </summary>
	static string[] Balls(string into, int first, int last, int times = 1)
	{
		return Enumerable.Range(first, last - first + 1).SelectMany(i => Enumerable.Repeat("trigger " + into + " \"Ball (" + i + ")\"", times)).ToArray();
	}

	/// <summary>
	/// Sends each ball once into the camera, which these tests count as a lost ball.
	/// </summary>
	static string[] Lose(int first, int last) { return Balls("\"Main Camera\"", first, last); }

	static ClassicGameController Started(Play play)
	{
		play.Run("wait 0.1", "click ClassicGameController.StartTheGame", "wait 1");
		return Object.FindObjectOfType<ClassicGameController>();
	}

	[Fact]
	public void ARoundEndsAtZeroBallsAndItsBestIsShownAfterTheRestart()
	{
		using var play = new Play("MainMenu");
		Started(play);
		play.Run(Balls("Cup3", 1, 2));
		play.Run(Balls("\"Main Camera\"", 1, 2, 3));
		// With balls 1 and 2 already used, losing balls 3 to 100 spends the hundred balls the
		// round starts with.
		play.Run(Lose(3, 100));
		Assert.Equal("GET 40 BALLS", play.Shown("rewardedVideoButton"));
		Assert.Contains("CancelRewarded", play.Run("wait 1.5", "click ClassicGameController.SkipVideo"));
		Assert.Equal("2", play.Shown("go_score"));
		play.Run("click ClassicGameController.RestartFromPause");
		// alert 1 answers the confirmation with yes; in the restart test, alert 2 keeps the round
		// going.
		Assert.Contains("[scene] load 1 MainMenu", play.Run("alert 1", "wait 0.1"));
		Assert.Equal("2", play.Shown("bestScoreText"));
		Assert.Equal("Level 1", play.Shown("bestLevelText"));

		Started(play);
		play.Run(Lose(1, 100));
		Assert.Contains("[ad] admob interstitial shown", play.Run("wait 1.5", "click ClassicGameController.SkipVideo", "wait 0.6"));
		Assert.Equal("0", play.Pref("Ads"));
	}

	[Fact]
	public void AZoneCountsOffOnlyUnscoredBallsAndReleasesTheNextQueuedOne()
	{
		using var play = new Play("MainMenu");
		ClassicGameController classic = Started(play);
		Rigidbody2D Body(int i) => classic.balls[i].GetComponent<Rigidbody2D>();
		// The first forty balls, indices 0 to 39, start free, while index 40 onward waits
		// kinematic in the queue.
		Assert.False(Body(39).isKinematic);
		Assert.True(Body(40).isKinematic);
		GameObject ball = classic.balls[0];
		play.Run("trigger Cup1 \"Ball (1)\"", "trigger \"Main Camera\" \"Ball (1)\"");
		Assert.Equal(2, classic.ballDictionary[ball]);
		ball.transform.position = Vector3.zero;
		play.Run("trigger \"Main Camera\" \"Ball (1)\"");
		Assert.Equal(new Vector3(0, 5.2f, 0), ball.transform.position);
		Assert.Equal("100", play.Shown("ballsLeftText"));
		Assert.True(Body(40).isKinematic);
		play.Run("trigger \"Main Camera\" \"Ball (1)\"");
		Assert.Equal("99", play.Shown("ballsLeftText"));
		// The count-off releases queued ball 40 and leaves 41 waiting.
		Assert.False(Body(40).isKinematic);
		Assert.True(Body(40).simulated);
		Assert.True(Body(41).isKinematic);
		play.Run("trigger \"Main Camera\" \"Ball (1)\"");
		Assert.False(ball);
		Assert.Equal("99", play.Shown("ballsLeftText"));
	}

	[Fact]
	public void LevelsNeedFiveMoreBallsEachSpeedTheCupsWidenTheColoursAfterEvenLevelsAndStopAt31()
	{
		using var play = new Play("MainMenu");
		ClassicGameController classic = Started(play);
		string[] recolour = Enumerable.Repeat("trigger CupsController Cup1", 60).ToArray();
		CupScript cup = GameObject.Find("Cup1").GetComponent<CupScript>();
		play.Run(Balls("Cup1", 1, 19));
		Assert.Equal("Level 1", play.Shown("levelText"));
		// Level 2 comes at ball 20 and level 3 at ball 45, which is 25 balls later.
		play.Run(Balls("Cup1", 20, 20));
		Assert.Equal("Level 2", play.Shown("levelText"));
		Assert.Equal(1.595f, (float)classic.cupsController.cupSpeed, 4);
		Assert.All(recolour, c => { play.Run(c); Assert.Equal(0, cup.cupColorID); });
		play.Run(Balls("Cup1", 21, 44));
		Assert.Equal("Level 2", play.Shown("levelText"));
		play.Run(Balls("Cup1", 45, 45));
		Assert.Equal("Level 3", play.Shown("levelText"));
		// Once level 3 is reached after even level 2, recolouring can pick colour 1 but still
		// never 2.
		var ids = recolour.Select(c => { play.Run(c); return cup.cupColorID; }).ToList();
		Assert.Contains(1, ids);
		Assert.DoesNotContain(2, ids);
		play.Run(Enumerable.Repeat("trigger Cup1 \"Ball (1)\"", 3000).ToArray());
		Assert.Equal("Level 31", play.Shown("levelText"));
		Assert.Equal(4.35f, (float)classic.cupsController.cupSpeed, 4);
	}

	[Fact]
	public void TheMultiplierGrowsEveryTwentyScoredBallsAndFallsBackToOneWhenABallIsLost()
	{
		using var play = new Play("MainMenu");
		Started(play);
		play.Run(Balls("Cup1", 1, 20));
		Assert.Equal("X2", play.Shown("multiplierText"));
		play.Run(Balls("Cup1", 21, 40));
		Assert.Equal("X3", play.Shown("multiplierText"));
		// 20 balls at X1 and 20 at X2 give 20 + 40 = 60; after a loss the multiplier is back at
		// X1, so one more ball makes 61.
		Assert.Equal("60", play.Shown("scoreText"));
		play.Run(Lose(41, 41));
		Assert.Equal("X1", play.Shown("multiplierText"));
		play.Run(Balls("Cup1", 42, 42));
		Assert.Equal("61", play.Shown("scoreText"));
	}

	[Fact]
	public void ThreeVideosGive40_60And80BallsThenTheGameEndsAndAnUnansweredOfferTimesOut()
	{
		using var play = new Play("MainMenu");
		Started(play);
		play.Run(Lose(1, 100));
		// Skipping at once, without the wait used in the first test, prints no cancel and leaves
		// the offer open.
		Assert.DoesNotContain("CancelRewarded", play.Run("click ClassicGameController.SkipVideo"));
		play.Run("click ClassicGameController.PlayRewardedVideo");
		Assert.Equal("40", play.Shown("ballsLeftText"));
		play.Run(Lose(101, 140));
		Assert.Equal("GET 60 BALLS", play.Shown("rewardedVideoButton"));
		play.Run("click ClassicGameController.PlayRewardedVideo");
		Assert.Equal("60", play.Shown("ballsLeftText"));
		play.Run(Lose(141, 200));
		Assert.Equal("GET 80 BALLS", play.Shown("rewardedVideoButton"));
		play.Run("click ClassicGameController.PlayRewardedVideo");
		Assert.Equal("80", play.Shown("ballsLeftText"));
		Assert.Equal("Song3", GameObject.Find("MUSIC").GetComponent<AudioSource>().clip.name);
		string last = play.Run(Lose(201, 280));
		Assert.Contains("Play(GameOver)", last);
		Assert.DoesNotContain("Play(RewardedVideo)", last);

		play.Start("MainMenu");
		Started(play);
		play.Run(Lose(1, 100));
		// An unanswered offer lapses between 4.9 and 5.1 seconds after the last loss.
		Assert.DoesNotContain("CancelRewarded", play.Run("wait 4.9"));
		Assert.Contains("CancelRewarded", play.Run("wait 0.2"));
	}

	[Fact]
	public void RestartAsksFirstAndNoKeepsTheRoundGoing()
	{
		using var play = new Play("MainMenu");
		Started(play);
		play.Run("click ClassicGameController.Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[dialog] Are you sure?", play.Run("click ClassicGameController.RestartFromPause"));
		// Answering no closes the dialog with no scene load, and the game stays paused at
		// timeScale 0.
		Assert.DoesNotContain("[scene]", play.Run("alert 2", "wait 0.5"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[dialog] Are you sure?", play.Run("click ClassicGameController.RestartFromPause"));
		Assert.Contains("[scene] load 1 MainMenu", play.Run("alert 1", "wait 0.1"));
		Assert.Equal(1, Time.timeScale);
	}
}
