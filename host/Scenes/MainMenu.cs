// Scene "MainMenu": "Main Camera" carrying MainMenuScript, GameMenu, ClassicGameController and
// MainMenu with what their fields name; CupsController with three cups and the 280 balls;
// AppManager; Fader; TempLead; Rotate; "AdMob"; "GooglePlayHolder".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static partial class Scenes
	{
		/// <summary>
		/// These are the shop's ball prefab names, in colour order. They are read at the shop setup
		/// below.
		/// </summary>
		static readonly string[] CupColours = { "BallYellow", "BallGreen", "BallBlue", "BallOrange", "BallPink", "BallPurple", "BallRed" };

		static void BuildMainMenu()
		{
			// The camera carries all four menu scripts, so each Wire call creates its objects
			// under the camera.
			GameObject camera = Make("Main Camera", "MainCamera");
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
			Make("AdMob").AddComponent<AdMobController>();
			GameObject googlePlay = Make("GooglePlayHolder");
			googlePlay.AddComponent<GooglePlayHolder>();
			GameObject appManager = Make("AppManager");
			// AppManager fetches AdMobController from its own object, so both components go on
			// this one.
			appManager.AddComponent<AdMobController>();
			appManager.AddComponent<AppManager>();
			Add<Fader>(Make("Fader")).overlay.color = Color.black;

			// Bottom menu and Facebook (MainMenuScript, GameMenu, TempLead, Rotate).
			GameMenu gameMenu = Add<GameMenu>(camera);
			// MainMenuScript is added without Add so that fbInMenu and inviteFriendmenu can point
			// at GameMenu's buttons first. Wire then fills only what is still empty.
			MainMenuScript menu = camera.AddComponent<MainMenuScript>();
			menu.gameMenu = gameMenu;
			menu.fbInMenu = gameMenu.LoginButton.gameObject;
			menu.inviteFriendmenu = gameMenu.InviteFriendButton.gameObject;
			Wire(menu);
			// Each of the four bottom buttons gets an animated child named "RotatableObject".
			foreach (GameObject button in new[] { menu.homeButton, menu.leaderboardButton, menu.shopButton, menu.settingsButton })
				Make("RotatableObject", null, button).AddComponent<Animation>();
			foreach (GameObject panel in new[] { menu.homeMenu, menu.leaderboardMenu, menu.settingsMenu })
				panel.AddComponent<Animation>();
			// These labels show their own object names as text, so the show command can print
			// them.
			foreach (GameObject label in new[] { menu.fbInMenu, menu.inviteFriendmenu, menu.connectfacebook, menu.logout, gameMenu.PaymentPanel }) label.AddComponent<Text>().text = label.name;
			// Wire created these objects straight under the camera. Re-parenting them into panels
			// means hiding a panel also hides what it holds.
			Under(menu.homeMenu, menu.playOptions, menu.multiplayerOptions, menu.fbInMenu, menu.inviteFriendmenu);
			Under(menu.leaderboardMenu, menu.connecttofbleaderboardui, menu.alertui, menu.oflineScore, menu.onlineScore);
			Under(menu.oflineScore, menu.score.gameObject, menu.level.gameObject);
			Under(menu.onlineScore, menu.scoreOnline.gameObject);
			Under(menu.settingsMenu, menu.soundText.gameObject, menu.soundImage.gameObject, menu.connectfacebook, menu.logout);
			TempLead lead = Add<TempLead>(Make("TempLead", null, menu.onlineScore));
			Under(lead.gameObject, lead.ime.gameObject, lead.slika.gameObject);
			gameMenu.LoadingText.AddComponent<Text>().text = "Loading...";
			Rotate spinner = Add<Rotate>(Make("Rotate", null, gameMenu.LoadingText));
			// At the start only the home menu and its play options are shown. The other panels,
			// the logged-in items and the loading spinner are hidden.
			Inactive(menu.leaderboardMenu, menu.settingsMenu, menu.multiplayerOptions, menu.alertui, menu.onlineScore, menu.logout,
				menu.inviteMenu, gameMenu.LoadingText, gameMenu.InviteFriendButton.gameObject, gameMenu.PaymentPanel, spinner.button);

			// Classic round (ClassicGameController, CupsController, CupScript).
			ClassicGameController classic = camera.AddComponent<ClassicGameController>();
			// Arrays are left to the builder by Wire. So the two sound buttons are made here, each
			// with an Image.
			classic.soundButton = new[] { Make("soundButton0", null, camera).AddComponent<Button>(), Make("soundButton1", null, camera).AddComponent<Button>() };
			foreach (Button b in classic.soundButton) b.gameObject.AddComponent<Image>();
			Wire(classic);
			GameObject canvas = classic.mainCanvasControl.gameObject;
			Under(canvas, classic.go_score.gameObject, classic.go_level.gameObject, classic.go_b_score.gameObject, classic.go_b_level.gameObject,
				classic.rewardedVideoButton.gameObject, classic.countdown0.gameObject, classic.pauseMenu, classic.loadingScreen, classic.soundButtonText.gameObject);
			Under(classic.mainMenuAnimation.gameObject, classic.bestScoreText.gameObject, classic.bestLevelText.gameObject);
			classic.scoreText.text = "0";
			classic.ballsLeftText.text = "100";
			classic.multiplierText.text = "X1";
			classic.levelText.text = "Level 1";
			Inactive(classic.pauseMenu, classic.loadingScreen, classic.extraballs40, classic.extraballs60, classic.extraballs80);
			// There are 280 balls. Indices 0–99 sit at the top level, 100–139 under extraballs40,
			// 140–199 under extraballs60, and 200–279 under extraballs80. For example, i = 150
			// gives "Ball (151)" under extraballs60.
			classic.balls = Enumerable.Range(0, 280).Select(i =>
			{
				GameObject group = i < 100 ? null : i < 140 ? classic.extraballs40 : i < 200 ? classic.extraballs60 : classic.extraballs80;
				GameObject ball = Make("Ball (" + (i + 1) + ")", "Ball", group);
				Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
				body.isKinematic = true;
				// Only the first 40 balls are simulated. The rest are kinematic and not simulated.
				body.simulated = i < 40;
				ball.AddComponent<Collider2D>();
				ball.AddComponent<SpriteRenderer>();
				return ball;
			}).ToArray();

			GameObject cupsObject = Make("CupsController");
			cupsObject.AddComponent<Collider2D>();
			CupsController cups = cupsObject.AddComponent<CupsController>();
			classic.cupsController = cups;
			cups.balls = classic.balls;
			// There are 16 colours. Red rises and green falls in steps of 1/16, so i = 4 gives
			// (0.25, 0.75, 0.5).
			cups.colorID = Enumerable.Range(0, 16).Select(i => new Color(i / 16f, 1 - i / 16f, 0.5f)).ToArray();
			cups.cups = Enumerable.Range(1, 3).Select(i =>
			{
				GameObject cup = Make("Cup" + i, "Cup");
				// The three cups sit at x = -1, 2 and 5, all at y = -2.
				cup.transform.position = new Vector3(-4 + 3 * i, -2, 0);
				cup.AddComponent<Collider2D>();
				cup.AddComponent<Rigidbody2D>();
				CupScript script = cup.AddComponent<CupScript>();
				script.gameController = classic;
				script.cupsController = cups;
				script.cupImage = cup.AddComponent<SpriteRenderer>();
				script.scoreCountMesh = Make("Cup" + i + "Score", null, cup).AddComponent<TextMesh>();
				return cup;
			}).ToArray();
			// This array of Rigidbody2D matches cups index for index.
			cups.cup = cups.cups.Select(c => c.GetComponent<Rigidbody2D>()).ToArray();

			// Shop menu (MainMenu): its tagged colliders, TextMesh labels, ball prefabs and panels.
			MainMenu shop = camera.AddComponent<MainMenu>();
			shop.googlePlayHolder = googlePlay;
			// "MUSIC" is not built in this scene. It is found only if scene 0 or Scenes.Persistent
			// has already made it.
			shop.musicGameObject = GameObject.Find("MUSIC");
			shop.balls = CupColours.Select(c => Prefab(c, b =>
			{
				b.AddComponent<SpriteRenderer>();
				b.AddComponent<Rigidbody2D>();
				b.AddComponent<Collider2D>();
			})).ToArray();
			Wire(shop);
			foreach (GameObject label in new[] { shop.bestScoreNormalText, shop.bestScoreFastText, shop.bestScoreSlowText, shop.bestLevelNormalText,
				shop.bestLevelFastText, shop.bestLevelSlowText, shop.moneyText, shop.greenM, shop.blueM, shop.orangeM, shop.pinkM, shop.purpleM, shop.redM })
				label.AddComponent<TextMesh>();
			// Prices pair with labels by index. Green is 2000, blue 5000, and so on up to red at
			// 200000.
			string[] prices = { "2000", "5000", "14000", "30000", "80000", "200000" };
			GameObject[] priceLabels = { shop.greenM, shop.blueM, shop.orangeM, shop.pinkM, shop.purpleM, shop.redM };
			for (int i = 0; i < prices.Length; i++) priceLabels[i].GetComponent<TextMesh>().text = prices[i];
			// The Buy buttons sit under the camera, named and tagged for the tap command.
			foreach (string buy in new[] { "BuyGreen", "BuyBlue", "BuyOrange", "BuyPink", "BuyPurple", "BuyRed" }) Button(buy, camera);
			foreach (GameObject faded in new[] { shop.blackFader, shop.fader, shop.videoFinished, shop.howToPlay }) faded.AddComponent<Animation>();
			// The two free-coins panels get tags and colliders, so they can be tapped by tag even
			// though Wire named them after their fields.
			shop.freeCoinsGUI.tag = "FreeCoins";
			shop.freeCoinsGUI.AddComponent<Collider2D>();
			shop.freeCoinsShopGUI.tag = "FreeCoinsShop";
			shop.freeCoinsShopGUI.AddComponent<Collider2D>();
			foreach (GameObject shown in new[] { shop.howToPlay, shop.videoFinished, shop.gameModeGUI, shop.freeCoinsGUI, shop.freeCoinsShopGUI,
				shop.musicOn, shop.musicOff, shop.sfxOn, shop.sfxOff, shop.googleLoggedIn, shop.googleNotLoggedIn })
				shown.AddComponent<TextMesh>().text = shown.name;
			Button("Close", shop.videoFinished);
			Button("HowToClose", shop.howToPlay);
			// Of the price labels only greenM stays shown, along with the other panels that are
			// not listed here.
			Inactive(shop.blueM, shop.orangeM, shop.pinkM, shop.purpleM, shop.redM, shop.fader, shop.videoFinished, shop.howToPlay, shop.gameModeGUI);
		}
	}
}
