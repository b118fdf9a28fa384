/*
 * These tests drive the shop and how-to-play panel of the "MainMenu" scene and the "Start" scene,
 * using taps and clicks. They check the coins and cups saved in PlayerPrefs against the shown
 * prices and money, the error sound of the camera's AudioSource, and the printed ad lines. Menu
 * seeds the prefs and restarts the scene so a run begins with them.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	// The main menu on a later run: the defaults that OnApplicationStart stores, the how-to-play panel closed, and these coins.
	static Play Menu(int coins)
	{
		var play = new Play("MainMenu");
		foreach (string key in new[] { "Cups", "SFXControl", "MusicControl", "HowToPlayOnlyOnce" }) PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.SetInt("BallsMoney", coins);
		// The scene is reloaded so that it starts with the prefs just written.
		play.Start("MainMenu");
		play.Run("wait 0.1");
		return play;
	}

	static AudioSource Sound() { return GameObject.Find("Main Camera").GetComponent<AudioSource>(); }

	[Fact]
	public void VideosEarnCoinsThatBuyTheGreenCupAndBothStaySaved()
	{
		using var play = new Play("Start");
		// Three seconds in, the how-to-play panel is closed and given 1.1 s to finish.
		play.Run("wait 3", "tap HowToClose", "wait 1.1");
		for (int i = 0; i < 11; i++)
		{
			// Each rewarded video plays to the end, shows the finished panel, and is closed again
			// before the next.
			Assert.Contains("unity ads rewardedVideoZone played to the end", play.Run("tap FreeCoins"));
			Assert.Equal("videoFinished", play.Shown("videoFinished"));
			play.Run("tap Close", "wait 1.1");
		}
		Assert.Equal("", play.Shown("videoFinished"));
		Assert.Equal("2200", play.Pref("BallsMoney"));
		Assert.Equal("1100", play.Shown("moneyText"));

		// The green cup costs 2000, and after a reload the purchase, the Cups count of 2 and the
		// next price of 5000 remain.
		play.Run("tap BuyGreen");
		Assert.Equal("Purchased", play.Shown("greenM"));
		play.Start("MainMenu");
		play.Run("wait 0.1");
		Assert.Equal(("200", "2"), (play.Pref("BallsMoney"), play.Pref("Cups")));
		Assert.Equal(("100", "Purchased", "5000"), (play.Shown("moneyText"), play.Shown("greenM"), play.Shown("blueM")));
	}

	[Fact]
	public void APurchaseWithoutEnoughCoinsOnlySoundsTheErrorAndOnlyWithSfxOn()
	{
		// Holding 1999 coins, one short of green's 2000, the purchase is refused and the error
		// clip plays.
		using var play = Menu(1999);
		play.Run("tap BuyGreen");
		Assert.Equal(("error", true), (Sound().clip.name, Sound().isPlaying));
		Assert.Equal(("1999", "1"), (play.Pref("BallsMoney"), play.Pref("Cups")));
		Assert.Equal(("999", "2000"), (play.Shown("moneyText"), play.Shown("greenM")));

		// This click switches sound effects off, so a refused purchase now stays silent.
		play.Run("click MainMenu.SFXOn", "wait 2", "tap BuyGreen");
		Assert.False(Sound().isPlaying);
	}

	[Fact]
	public void CupsSellOnlyInOrderAtTheirPrices()
	{
		using var play = Menu(331000);
		// Red and blue are refused while green, the first in order, is still unbought.
		play.Run("tap BuyRed", "tap BuyBlue");
		Assert.Equal(("331000", "1"), (play.Pref("BallsMoney"), play.Pref("Cups")));

		string[] colours = { "Green", "Blue", "Orange", "Pink", "Purple", "Red" };
		// Coins left after each purchase. The prices are 2000, 5000, 14000, 30000, 80000 and
		// 200000, which add up to 331000.
		int[] left = { 329000, 324000, 310000, 280000, 200000, 0 };
		for (int i = 0; i < colours.Length; i++)
		{
			// Each colour is tapped twice but bought once, and the Cups count rises by one each
			// time.
			play.Run("tap Buy" + colours[i], "tap Buy" + colours[i]);
			Assert.Equal((left[i].ToString(), (i + 2).ToString()), (play.Pref("BallsMoney"), play.Pref("Cups")));
			Assert.Equal("Purchased", play.Shown(colours[i].ToLower() + "M"));
		}
	}

	[Fact]
	public void TheHowToPlayPanelBlocksTheFirstRunUntilClosedAndNeverShowsAgain()
	{
		using var play = Menu(5000);
		PlayerPrefs.SetInt("HowToPlayOnlyOnce", 0);
		play.Start("MainMenu");
		// While the panel is up, FreeCoins, buying and Play all do nothing.
		string blocked = play.Run("wait 0.1", "tap FreeCoins", "tap BuyGreen", "click MainMenu.PlayButton");
		Assert.Equal("howToPlay", play.Shown("howToPlay"));
		Assert.DoesNotContain("[ad] unity", blocked);
		Assert.Equal(("5000", ""), (play.Pref("BallsMoney"), play.Shown("gameModeGUI")));

		// 0.9 s after the panel closes, Play still opens nothing but the flag is saved. Another
		// 0.2 s later, Play opens the game-mode panel.
		play.Run("tap HowToClose", "wait 0.9", "click MainMenu.PlayButton");
		Assert.Equal(("", "1"), (play.Shown("gameModeGUI"), play.Pref("HowToPlayOnlyOnce")));
		play.Run("wait 0.2", "click MainMenu.PlayButton");
		Assert.Equal(("", "gameModeGUI"), (play.Shown("howToPlay"), play.Shown("gameModeGUI")));

		// On the next run the panel stays away and green sells, leaving 3000 coins.
		play.Start("MainMenu");
		play.Run("wait 0.1", "tap BuyGreen");
		Assert.Equal(("", "3000"), (play.Shown("howToPlay"), play.Pref("BallsMoney")));
	}

	[Fact]
	public void EveryThirdVisitRequestsAnInterstitialAndShowsItASecondLater()
	{
		using var play = new Play("MainMenu");
		// The first two visits show no ad. The third loads one within 0.9 s and shows it 0.2 s
		// later, and the fourth shows nothing.
		Assert.DoesNotContain("[ad] admob", play.Run("wait 1.1"));
		play.Start("MainMenu");
		Assert.DoesNotContain("[ad] admob", play.Run("wait 1.1"));
		play.Start("MainMenu");
		string first = play.Run("wait 0.9");
		Assert.Contains("[ad] admob interstitial loaded", first);
		Assert.DoesNotContain("shown", first);
		Assert.Contains("[ad] admob interstitial shown", play.Run("wait 0.2"));
		play.Start("MainMenu");
		Assert.DoesNotContain("[ad] admob", play.Run("wait 1.1"));
	}
}
