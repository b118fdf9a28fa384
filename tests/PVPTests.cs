/*
 * These tests play the two-player "PVP" scene. Balls are dropped into each player's cup or into
 * PVPGameController's zone until one or both players run out. The tests then check the end texts,
 * the win tallies kept in ObscuredPrefs and the ad lines printed. The shared level raises both
 * sides' text, the cups' speed and the range of colours the cups can take.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class PVPTests
{
	/// <summary>
	/// Clicking StartTheGame starts a round from the PVP menu.
	/// </summary>
	const string Start = "click PVPGameController.StartTheGame";

	/// <summary>
	/// Unlike the other test files' helper, this one appends nothing after the repeats.
	/// </summary>
	static string[] Times(int count, string command) { return Enumerable.Repeat(command, count).ToArray(); }

	// Every ball of that player reaches the controller's zone; one that passed a cup comes back once first.
	static string[] Out(int player) { return Times(51, "trigger PVPGameController BallPlayer" + player); }

	static Play Round()
	{
		var play = new Play("PVP");
		// Round starts the game and gives it 0.5 s to release the first balls.
		play.Run("wait 0.1", Start, "wait 0.5");
		return play;
	}

	[Fact]
	public void ARoundEndsOnceAndTheWinnersTallyIsSavedForTheNextStart()
	{
		using Play play = Round();
		// The scored ball comes back once, so only the second zone hit costs a ball: 49 left, ball
		// 27 released and ball 28 held.
		play.Run("trigger CupPlayer1 BallPlayer1", "trigger PVPGameController BallPlayer1", "trigger PVPGameController BallPlayer1");
		Assert.Equal("1", play.Shown("scorePlayer1Text"));
		Assert.Equal("49", play.Shown("ballsLeftPlayer1Text"));
		Assert.False(GameObject.Find("Ball (27)").GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(GameObject.Find("Ball (28)").GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal("", play.Shown("gameOverText1"));
		// Once player 2 is out, the interstitial is loaded. One more player-1 hit then ends the
		// round with player 1 winning and a tally of 1.
		string end = play.Run(Out(2));
		Assert.Contains("[ad] admob interstitial loaded", end);
		play.Run("trigger CupPlayer1 BallPlayer1");
		Assert.Equal("YOU WON", play.Shown("gameOverText1"));
		Assert.Equal("YOU LOST", play.Shown("gameOverText2"));
		Assert.Equal("1", play.Shown("gameOverPlayer1Total"));

		// The next start reads the tallies back, giving 1 for player 1 and 0 for player 2.
		play.Start("PVP");
		play.Run("wait 0.1");
		Assert.Equal("1", play.Shown("menuPlayer1Total"));
		Assert.Equal("0", play.Shown("menuPlayer2Total"));
		play.Run(Start, "wait 0.5", "trigger CupPlayer2 BallPlayer2");
		// This time player 2 wins, and the loaded interstitial is shown within 0.6 s of the end.
		Assert.Contains("[ad] admob interstitial shown", play.Run(Out(1).Append("wait 0.6").ToArray()));
		Assert.Equal("1", play.Shown("gameOverPlayer2Total"));
	}

	[Fact]
	public void WithOnePlayerOutTheOtherPlaysOnUntilAheadOrOut()
	{
		using (Play play = Round())
		{
			play.Run("trigger CupPlayer1 BallPlayer1", "trigger CupPlayer1 BallPlayer1");
			play.Run(Out(1));
			// Player 1 is out with 2, and player 2 draws level at 2 but the round goes on. The out
			// player's door press prints nothing.
			play.Run("trigger CupPlayer2 BallPlayer2", "trigger CupPlayer2 BallPlayer2");
			Assert.Equal("", play.Shown("gameOverText2"));
			Assert.Equal("", play.Run("click PVPGameController.OpenDoorPlayer1"));
			play.Run("trigger CupPlayer2 BallPlayer2");
			Assert.Equal("YOU WON", play.Shown("gameOverText2"));
			Assert.Equal(1, ObscuredPrefs.GetInt("Player2ScoreBattle"));
		}
		using (Play play = Round())
		{
			// With player 1 out at 0 the round continues. When player 2 is out at 0 too it ends in
			// a draw, and neither tally changes.
			play.Run(Out(1));
			Assert.Equal("", play.Shown("gameOverText1"));
			play.Run(Out(2));
			Assert.Equal("DRAW", play.Shown("gameOverText1"));
			Assert.Equal(0, ObscuredPrefs.GetInt("Player1ScoreBattle") + ObscuredPrefs.GetInt("Player2ScoreBattle"));
			Assert.Contains("moveTaskToBack", play.Run("key Escape"));
		}
	}

	[Fact]
	public void BothSidesRaiseOneLevelThatSpeedsTheCupsAndWidensTheirColoursUpTo31()
	{
		using Play play = Round();
		CupScriptPVP cup1 = GameObject.Find("Cup1").GetComponent<CupScriptPVP>(), cup4 = GameObject.Find("Cup4").GetComponent<CupScriptPVP>();
		// Forty times, the two cups enter the cup controller in alternating order, and the asserts
		// require them to share a colour each time. The result is the sorted set of colours seen.
		int[] Recolour() => Enumerable.Range(0, 40).Select(i =>
		{
			play.Run("trigger CupsControllerPVP Cup" + (i % 2 == 0 ? 1 : 4), "trigger CupsControllerPVP Cup" + (i % 2 == 0 ? 4 : 1));
			Assert.Equal(cup1.cupColorID, cup4.cupColorID);
			return cup1.cupColorID;
		}).Distinct().OrderBy(c => c).ToArray();

		// Thirty-nine balls across both players leave level 1, and the fortieth raises both sides
		// to level 2.
		play.Run(Times(20, "trigger CupPlayer1 BallPlayer1").Concat(Times(19, "trigger CupPlayer2 BallPlayer2")).ToArray());
		Assert.Equal("Level 1", play.Shown("levelPlayer1Text"));
		play.Run("trigger CupPlayer2 BallPlayer2", "wait 0.1");
		Assert.Equal("Level 2", play.Shown("levelPlayer1Text"));
		// Level 2 moves the cups at 1.5 + 0.095 = 1.595, outward in opposite directions.
		Assert.Equal(1.595f, GameObject.Find("Cup4").GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(-1.595f, GameObject.Find("Cup1").GetComponent<Rigidbody2D>().velocity.x, 3);
		// Level 2 still gives only colour 0. The fiftieth ball of that level reaches level 3 and
		// adds colour 1.
		play.Run(Times(49, "trigger CupPlayer1 BallPlayer1"));
		Assert.Equal(new[] { 0 }, Recolour());
		play.Run("trigger CupPlayer1 BallPlayer1");
		Assert.Equal("Level 3", play.Shown("levelPlayer2Text"));
		Assert.Equal(new[] { 0, 1 }, Recolour());

		// 5550 - 90 + 400 = 5860 more hits on top of the 90 already scored.
		play.Run(Times(5550 - 90 + 400, "trigger CupPlayer1 BallPlayer1").Append("wait 0.1").ToArray());
		Assert.Equal("Level 31", play.Shown("levelPlayer2Text"));
		// At level 31 the speed is 1.5 + 30 × 0.095 = 4.35.
		Assert.Equal(1.5f + 30 * 0.095f, GameObject.Find("Cup4").GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void ResetZeroesAndSavesBothTalliesOnlyOnYes()
	{
		using var play = new Play("PVP");
		// Tallies are written before the reload so that the menu shows them.
		ObscuredPrefs.SetInt("Player1ScoreBattle", 3);
		ObscuredPrefs.SetInt("Player2ScoreBattle", 2);
		play.Start("PVP");
		play.Run("wait 0.1");
		Assert.Contains("[dialog] Reset? |", play.Run("click PVPGameController.Reset"));
		// "alert 2" turns the reset down, and both tallies stay as they were.
		play.Run("alert 2");
		Assert.Equal("3", play.Shown("menuPlayer1Total"));
		Assert.Equal(2, ObscuredPrefs.GetInt("Player2ScoreBattle"));
		// "alert 1" zeroes both tallies, and they stay 0 after a reload.
		play.Run("click PVPGameController.Reset", "alert 1");
		Assert.Equal("0", play.Shown("menuPlayer1Total"));
		play.Start("PVP");
		play.Run("wait 0.1");
		Assert.Equal("0", play.Shown("menuPlayer1Total"));
		Assert.Equal("0", play.Shown("menuPlayer2Total"));
	}
}
