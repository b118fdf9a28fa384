/*
 * These tests drive the "GameNormal" scene with Play's command strings (wait, tap, trigger) and
 * then check GameControllerReverse fields, Time.timeScale, the shown texts and the saved prefs.
 * Each test owns one Play in a using block, so its prefs file lasts for that test only. Tests that
 * call play.Start run the scene again on the same prefs, so counters such as the ad count carry
 * over between runs. Times builds repeated command lists, and Controller finds the controller of
 * whichever scene run is current.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameNormalTests
{
	/// <summary>
	/// Repeats the command count times and then appends the extra commands, so Times(2, "a", "b")
	/// gives a, a, b.
	/// </summary>
	static string[] Times(int count, string command, params string[] then) { return Enumerable.Repeat(command, count).Concat(then).ToArray(); }

	/// <summary>
	/// The getter calls FindObjectOfType on every access, so after play.Start reloads the scene it
	/// returns the new run's controller.
	/// </summary>
	static GameControllerReverse Controller { get { return Object.FindObjectOfType<GameControllerReverse>(); } }

	[Fact]
	public void ScoringPastALevelUpAndLosingTheLastBallEndsWithANewPersonalBest()
	{
		using var play = new Play("GameNormal");
		// Both switches are set before the first wait, and the asserts after that wait expect the
		// music object to be active and sfx to be 1.
		PlayerPrefs.SetInt("SFXControl", 1);
		PlayerPrefs.SetInt("MusicControl", 1);
		Transform cup = GameObject.Find("CupBlue").transform;
		// Holds the cup's starting x so the next asserts can check that it stays still until Play
		// is tapped and then moves.
		float x = cup.position.x;
		play.Run("wait 2.1");
		Assert.True(Controller.music.activeSelf);
		Assert.Equal(1, Controller.sfx);
		Assert.Equal(x, cup.position.x);
		play.Run("tap Play", "wait 1");
		Assert.True(Controller.black.color.a < 0.01f);
		Assert.Equal("1.2", play.Pref("Speed"));
		// The left operand is read before the assignment, so this is the old x minus the new x,
		// which is the distance covered in the one-second wait. It is compared with the saved
		// speed of 1.2 to one decimal place, and x is left holding the new position.
		Assert.Equal(1.2, x - (x = cup.position.x), 1);
		// Forty green-cup hits, each followed by 0.1 s, must print a "Levelup" somewhere in the
		// output.
		Assert.Contains("Levelup", play.Run(Times(40, "trigger CupGreen Ball", "wait 0.1")));
		Assert.Equal("Level 2", play.Shown("levelText"));
		// The saved speed is parsed with the invariant culture, so "1.3" reads the same under any
		// locale.
		Assert.Equal(1.3, double.Parse(play.Pref("Speed"), System.Globalization.CultureInfo.InvariantCulture), 4);
		x = cup.position.x;
		play.Run("wait 1");
		Assert.Equal(1.3, x - cup.position.x, 1);
		// A hundred floor hits and then three seconds bring up the final screen, and the same
		// printed text is checked later for the social report.
		string printed = play.Run(Times(100, "trigger Floor Ball", "wait 3"));
		Assert.Equal("NEW PERSONAL BEST!", play.Shown("bestText"));
		Assert.Equal("40", play.Shown("scoreFinalText"));
		Assert.Equal("Level 2", play.Shown("levelFinalText"));
		Assert.Equal("120", play.Pref("NormalScore"));
		Assert.Equal("6", play.Pref("NormalLevel"));
		Assert.Contains("[social] report score 40", printed);
	}

	[Fact]
	public void GameOverComesOnceShowsAnUnbeatenBestAndCachesFromTheSecondAndShowsEveryThirdInterstitial()
	{
		using var play = new Play("GameNormal");
		// Seeds a best of 30 at level 6 that the three games below never beat.
		PlayerPrefs.SetInt("NormalScore", 30);
		PlayerPrefs.SetInt("NormalLevel", 6);
		PlayerPrefs.SetInt("SFXControl", 0);
		PlayerPrefs.SetInt("MusicControl", 0);
		string[] printed = new string[3];
		for (int game = 0; game < 3; game++)
		{
			// The first game comes from the constructor. Later games reload the scene on the same
			// prefs, so the ChartBOOSTAds counter keeps counting across games.
			if (game > 0) play.Start("GameNormal");
			play.Run("wait 0.1");
			Assert.False(Controller.music.activeSelf);
			printed[game] = play.Run(Times(100, "trigger Floor Ball", "wait 3"));
			Assert.Equal("Best score:  10 / Level 2", play.Shown("bestText"));
			// The counter reads "1" and then "2", and drops to "0" on the third game, which is the
			// game whose output shows the interstitial.
			Assert.Equal(game == 2 ? "0" : "" + (game + 1), play.Pref("ChartBOOSTAds"));
		}
		Assert.DoesNotContain("[ad]", printed[0]);
		Assert.Contains("interstitial cached", printed[1]);
		Assert.DoesNotContain("interstitial shown", printed[1]);
		Assert.Contains("interstitial shown", printed[2]);
		Assert.Equal("30", play.Pref("NormalScore"));
	}

	[Fact]
	public void PauseWaitsForPlayAndStopsTimeAfterItsFadeAndResumeAnswersOnlyOnceStopped()
	{
		using var play = new Play("GameNormal");
		GameControllerReverse controller = Controller;
		// Pause tapped before Play does not open the pause menu.
		play.Run("wait 0.1", "tap Pause");
		Assert.False(controller.pauseMenu.activeSelf);
		play.Run("tap Play", "tap Pause", "wait 0.5");
		// Resume is tapped 0.5 s after Pause, while time is still slowing, and is ignored: nothing
		// fades and the menu stays open at a timeScale of 0.95.
		Assert.DoesNotContain("FadeOutGUI", play.Run("tap Resume"));
		Assert.True(controller.pauseMenu.activeSelf);
		Assert.Equal(0.95f, Time.timeScale);
		// After a further 0.7 s (1.2 s in all) time has stopped and the tilt button is hidden.
		play.Run("wait 0.7");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(controller.tiltButton.activeSelf);
		play.Run("tap Resume", "wait 1.2");
		Assert.False(controller.pauseMenu.activeSelf);
		Assert.True(controller.tiltButton.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		play.Run("tap Pause", "wait 1.2");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void QuitAndRestartAnswerOnlyOnceStoppedAndLoadTheirSceneAfterAFade()
	{
		using var play = new Play("GameNormal");
		// Pairs each pause-menu button with the scene load line it must print.
		foreach (var (tap, scene) in new[] { ("Quit", "1 MainMenu"), ("Restart", "3 GameNormal") })
		{
			play.Start("GameNormal");
			// The first tap, 0.5 s after Pause, comes before time stops and is ignored. The second
			// tap, at 1.2 s, is accepted, yet no scene loads within the next 0.9 s.
			Assert.DoesNotContain("[scene]", play.Run("wait 0.1", "tap Play", "tap Pause", "wait 0.5", "tap " + tap, "wait 0.7", "tap " + tap, "wait 0.9"));
			Assert.True(Controller.startFadeOut);
			// Another 0.2 s (1.1 s after the accepted tap) completes the fade and prints the load.
			Assert.Contains("[scene] load " + scene, play.Run("wait 0.2"));
		}
	}

	[Fact]
	public void CupsEnteringTheZoneTakeTheirColourOnlyFromTheirLevel()
	{
		using var play = new Play("GameNormal");
		GameObject green = GameObject.Find("CupGreen"), blue = GameObject.Find("CupBlue"), red = GameObject.Find("CupRed");
		// At level 1 the green cup entering the controller zone keeps its plain tag.
		play.Run("wait 0.1", "tap Play", "trigger GameController CupGreen");
		Assert.Equal("CupGreen", green.tag);
		// Forty scoring hits raise the level, and both cups re-enter the zone after each hit.
		// Green becomes active and blue stays plain and white.
		play.Run(Times(40, "trigger Cup Ball", "wait 0.1", "trigger GameController CupGreen", "trigger GameController CupBlue"));
		Assert.Equal("CupGreenActive", green.tag);
		Assert.Equal((Color)new Color32(90, 201, 75, 255), green.GetComponent<SpriteRenderer>().color);
		Assert.Equal("CupBlue", blue.tag);
		Assert.Equal(Color.white, blue.GetComponent<SpriteRenderer>().color);
		// The level is set directly so the red cup can be checked at 33 (stays plain) and 36
		// (turns active and red) without scoring that far.
		Controller.level = 33;
		play.Run("trigger GameController CupRed");
		Assert.Equal("CupRed", red.tag);
		Controller.level = 36;
		play.Run("trigger GameController CupRed");
		Assert.Equal("CupRedActive", red.tag);
		Assert.Equal((Color)new Color32(212, 62, 62, 255), red.GetComponent<SpriteRenderer>().color);
	}
}
