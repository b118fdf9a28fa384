/*
 * These tests play the two-player "Multiplayer" scene. Player 1's balls are named "Ball (n)" and
 * player 2's "Ball1 (n)". Click commands on GameControllerOfflineMultiplayer open and close the
 * doors and toggle the panels, and trigger commands drop balls into cups or the controller's zone.
 * The helpers read holding state, find clones by name and count panel-out animations in the
 * printed log. Both players share one level, which speeds the cups and brings more of them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MultiplayerTests
{
	/// <summary>
	/// Joined with a method name, this prefix forms a click command on the controller.
	/// </summary>
	const string Controller = "click GameControllerOfflineMultiplayer.";

	static GameControllerOfflineMultiplayer Round() { return Object.FindObjectOfType<GameControllerOfflineMultiplayer>(); }
	static bool Held(string ball) { return GameObject.Find(ball).GetComponent<Rigidbody2D>().isKinematic; }
	/// <summary>
	/// Returns every live object with that exact name, so cup clones can be counted.
	/// </summary>
	static GameObject[] Cups(string name) { return Runtime.Objects.Where(o => o.name == name).ToArray(); }
	static (int, int) Outs(string printed)
	{
		// Splitting on a phrase gives one more piece than it has matches, so "aXbXc" split on "X"
		// gives 3 pieces, that is 2 animations.
		return (printed.Split("Play(SettingsAnimationOut)").Length - 1, printed.Split("Play(EveryplayAnimationOut)").Length - 1);
	}

	[Fact]
	public void ARoundReleasesBallsScoresBothPlayersAndRaisesTheSharedLevel()
	{
		using var play = new Play("Multiplayer");
		PlayerPrefs.SetInt("SoundSettings", 0);
		// Opening player 1's doors releases balls 1 to 26 on both sides and holds ball 27.
		play.Run(Controller + "OpenDoorsPlayer1", "wait 0.5");
		Assert.False(Held("Ball (26)") || Held("Ball1 (26)"));
		Assert.True(Held("Ball (27)") && Held("Ball1 (27)"));
		Assert.Equal(new[] { -1.5f, 1.5f }, Cups("Cup0(Clone)").Select(c => c.GetComponent<Rigidbody2D>().velocity.x));

		// Player 1 scores 22 balls and player 2 scores 17. Together that is 39, one short of a
		// level.
		play.Run(Enumerable.Range(1, 22).Select(i => "trigger Cup0(Clone) \"Ball (" + i + ")\"")
			.Concat(Enumerable.Range(1, 17).Select(i => "trigger Cup0(Clone) \"Ball1 (" + i + ")\"")).ToArray());
		Assert.Equal("Level 1", play.Shown("levelTextPlayer2"));
		// The fortieth ball, whoever scores it, raises both players to level 2, plays the level-up
		// sound and speeds the cups from 1.5 to 1.6.
		play.Run("trigger Cup0(Clone) \"Ball1 (18)\"");
		Assert.Equal(("5", "4"), (play.Shown("scoreTextPlayer1"), play.Shown("scoreTextPlayer2")));
		Assert.Equal(("Level 2", "Level 2"), (play.Shown("levelTextPlayer1"), play.Shown("levelTextPlayer2")));
		Assert.True(Round().levelUpSource.isPlaying && Cups("Cup0(Clone)").Any(c => c.GetComponent<AudioSource>().isPlaying));
		Assert.Equal(new[] { -1.6f, 1.6f }, Cups("Cup0(Clone)").Select(c => c.GetComponent<Rigidbody2D>().velocity.x));
		play.Run("wait 2");
		// Two seconds after the level-up, the cup count has grown from 2 to 4.
		Assert.Equal(4, Cups("Cup0(Clone)").Length);

		// A ball reaching the zone costs its player one and releases the next; a scored one does not count.
		play.Run("trigger GameController \"Ball (1)\"", "trigger GameController \"Ball (75)\"", "trigger GameController \"Ball1 (75)\"");
		// Each side drops from 50 to 49 and releases its ball 27. Ball (1) had scored, so it cost
		// nothing.
		Assert.Equal(("49", "49"), (play.Shown("ballsTextPlayer1"), play.Shown("ballsTextPlayer2")));
		Assert.False(Held("Ball (27)") || Held("Ball1 (27)"));
		Assert.True(Held("Ball (28)"));

		// The next level takes 50 scoring balls.
		play.Run(Enumerable.Range(19, 49).Select(i => "trigger Cup0(Clone) \"Ball1 (" + i + ")\"").ToArray());
		// Forty-nine more scoring balls leave level 2, and the fiftieth gives level 3.
		Assert.Equal("Level 2", play.Shown("levelTextPlayer1"));
		play.Run("trigger Cup0(Clone) \"Ball1 (68)\"");
		Assert.Equal("Level 3", play.Shown("levelTextPlayer1"));
	}

	[Fact]
	public void ADoorPressBeforeTheStartHidesEachShownPanelAndStartsOnlyWithBothHidden()
	{
		using var play = new Play("Multiplayer");
		GameControllerOfflineMultiplayer round = Round();
		// Both panels open and print their In animations.
		string shown = play.Run(Controller + "Settings", Controller + "Everyplay");
		Assert.Contains("settingsButton.Play(SettingsAnimationIn)", shown);
		Assert.Contains("everyplyButton.Play(EveryplayAnimationIn)", shown);

		// A visible shopButton makes the controller treat the settings panel as shown, and
		// facecamButton does the same for the Everyplay panel. The test sets those scales to
		// choose which panels count as open.
		round.shopButton.transform.localScale = Vector3.one;
		Assert.Contains("settingsButton.Play(SettingsAnimationOut)", play.Run(Controller + "Settings"));
		string[] doors = { Controller + "OpenDoorsPlayer1", Controller + "OpenDoorsPlayer2" };
		// Two door presses hide the shown settings panel twice and leave Everyplay alone.
		Assert.Equal((2, 0), Outs(play.Run(doors)));
		round.facecamButton.transform.localScale = Vector3.one;
		Assert.Equal((2, 2), Outs(play.Run(doors)));
		round.shopButton.transform.localScale = Vector3.zero;
		Assert.Equal((0, 2), Outs(play.Run(doors)));
		// While any panel counts as shown, a door press only hides panels: no ball drops and no
		// cups appear.
		play.Run("wait 0.2");
		Assert.True(Held("Ball (1)"));
		Assert.Empty(Cups("Cup0(Clone)"));

		round.facecamButton.transform.localScale = Vector3.zero;
		// With both panels hidden, one press starts the round, releasing Ball (1) and spawning two
		// cups.
		play.Run(Controller + "OpenDoorsPlayer2", "wait 0.2");
		Assert.False(Held("Ball (1)"));
		Assert.Equal(2, Cups("Cup0(Clone)").Length);

		// Once started, a press and release swap only that player's doors.
		play.Run(Controller + "OpenDoorsPlayer2");
		Assert.True(round.doorOpenedPlayer2.activeSelf && !round.doorClosedPlayer2.activeSelf);
		Assert.True(round.doorClosedPlayer1.activeSelf && !round.doorOpenedPlayer1.activeSelf);
		play.Run(Controller + "CloseDoorsPlayer2");
		Assert.True(round.doorClosedPlayer2.activeSelf && !round.doorOpenedPlayer2.activeSelf);
	}

	[Fact]
	public void ABallTakesTheCupsColourUnlessTheCupIsYellowAndScoresByItsColour()
	{
		using var play = new Play("Multiplayer");
		GameControllerOfflineMultiplayer round = Round();
		PlayerPrefs.SetInt("SoundSettings", 1);
		play.Run(Controller + "OpenDoorsPlayer1", "wait 0.1");
		SpriteRenderer[] green = { GameObject.Find("Ball (30)").GetComponent<SpriteRenderer>(), GameObject.Find("Ball1 (30)").GetComponent<SpriteRenderer>() };
		// Both balls are painted the same green that the asserts then expect them to keep after
		// Cup0, and each scores 2.
		foreach (SpriteRenderer ball in green) ball.color = new Color32(154, 216, 36, 255);
		play.Run("trigger Cup0(Clone) \"Ball (30)\"", "trigger Cup0(Clone) \"Ball1 (30)\"");
		Assert.True(green.All(ball => ball.color == new Color32(154, 216, 36, 255)));
		Assert.Equal((2, 2), (round.scorePlayer1, round.scorePlayer2));

		// Spawns a third cup prefab beside the others under the controller. A ball through it
		// turns orange and adds 3, so 2 + 3 = 5.
		var orange = (GameObject)Object.Instantiate(round.cups[2], new Vector3(4.5f, -3.25f, -0.2f), Quaternion.identity);
		orange.transform.parent = round.transform;
		play.Run("wait 0.1", "trigger Cup2(Clone) \"Ball (31)\"");
		Assert.True(GameObject.Find("Ball (31)").GetComponent<SpriteRenderer>().color == new Color32(238, 119, 11, 255));
		Assert.Equal(5, round.scorePlayer1);
		// Puts the shared counter one ball short of the next level. With SoundSettings at 1 that
		// level-up plays no sound, unlike the first test, which sets 0.
		round.ballCounterForLevel = 40;
		play.Run("trigger Cup0(Clone) \"Ball (32)\"");
		Assert.Equal("Level 2", play.Shown("levelTextPlayer1"));
		Assert.False(round.levelUpSource.isPlaying || Cups("Cup0(Clone)").Concat(Cups("Cup2(Clone)")).Any(c => c.GetComponent<AudioSource>().isPlaying));
	}
}
