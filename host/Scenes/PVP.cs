// Scene "PVP": see ../shared/design.md for what it holds.
using System.Linq;
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		static void BuildPVP()
		{
			GameObject game = Make("PVPGameController");
			game.AddComponent<Collider2D>();
			// Add wires MainMenuScript here, so every menu object it names is created under this
			// controller.
			MainMenuScript menu = Add<MainMenuScript>(game);
			Make("RotatableObject", null, menu.homeButton).AddComponent<Animation>();
			menu.homeMenu.AddComponent<Animation>();
			// This scene nests fewer objects than the main menu does. For example, the leaderboard
			// holds the three score texts directly.
			Under(menu.leaderboardMenu, menu.score.gameObject, menu.level.gameObject, menu.scoreOnline.gameObject);
			Under(menu.settingsMenu, menu.soundText.gameObject, menu.soundImage.gameObject);
			Inactive(menu.leaderboardMenu, menu.settingsMenu, menu.multiplayerOptions);
			// Wire fills PVPGameController's objects, but not the ball arrays or cupsController.
			// Those are assigned below.
			PVPGameController pvp = Add<PVPGameController>(game);
			// The main canvas holds the menu and the game-over panel; the round hides it.
			Under(pvp.mainCanvasControl.gameObject, pvp.mainMenuAnimation.gameObject, pvp.gameOverPlayer1Total.gameObject, pvp.gameOverPlayer2Total.gameObject,
				pvp.gameOverText1.gameObject, pvp.gameOverText2.gameObject);
			// The menu's two player totals sit under the menu animation, so they are hidden or
			// shown along with it.
			Under(pvp.mainMenuAnimation.gameObject, pvp.menuPlayer1Total.gameObject, pvp.menuPlayer2Total.gameObject);
			pvp.scorePlayer1Text.text = pvp.scorePlayer2Text.text = "0";
			pvp.ballsLeftPlayer1Text.text = pvp.ballsLeftPlayer2Text.text = "50";
			pvp.levelPlayer1Text.text = pvp.levelPlayer2Text.text = "Level 1";
			// Each player's queue starts at a mirrored point: (-1.4, 2.02) for player 1 and (1.4,
			// -2.02) for player 2.
			pvp.ballsPlayer1 = Balls("Ball", "BallPlayer1", new Vector3(-1.4f, 2.02f, 0));
			pvp.ballsPlayer2 = Balls("Ball1", "BallPlayer2", new Vector3(1.4f, -2.02f, 0));

			// One assignment sets both the controller's field and the local variable.
			CupsControllerPVP cups = pvp.cupsController = Make("CupsControllerPVP").AddComponent<CupsControllerPVP>();
			cups.gameObject.AddComponent<Collider2D>();
			// There are 15 colours. Colour 0 is white; the others step by 1/14, so i = 7 gives
			// (0.5, 0.5, 0.5) and i = 14 gives (1, 0, 0.5).
			cups.colorID = Enumerable.Range(0, 15).Select(i => i == 0 ? Color.white : new Color(i / 14f, 1 - i / 14f, 0.5f)).ToArray();
			cups.balls1 = pvp.ballsPlayer1;
			cups.balls2 = pvp.ballsPlayer2;
			cups.cups = Enumerable.Range(0, 6).Select(i =>
			{
				// Cups 0-2 are player 1's, running left along the bottom; cups 3-5 run right along the top.
				GameObject cup = Make("Cup" + (i + 1), i < 3 ? "CupPlayer1" : "CupPlayer2");
				// For example, i = 0, 1 and 2 give x = 6, 2 and -2 at y = -3.26, while i = 3, 4
				// and 5 give x = -6, -2 and 2 at y = 3.26.
				cup.transform.position = i < 3 ? new Vector3(6 - 4 * i, -3.26f, 0) : new Vector3(4 * i - 18, 3.26f, 0);
				cup.AddComponent<Rigidbody2D>().isKinematic = true;
				cup.AddComponent<Collider2D>();
				cup.AddComponent<AudioSource>();
				CupScriptPVP script = cup.AddComponent<CupScriptPVP>();
				script.gameController = pvp;
				script.cupsController = cups;
				script.cupImage = cup.AddComponent<SpriteRenderer>();
				// scoreCountText is an object, and its TextMesh is taken from it for
				// scoreCountMesh.
				script.scoreCountText = TextChild("scoreCountText", cup);
				script.scoreCountMesh = script.scoreCountText.GetComponent<TextMesh>();
				script.scoreMultiplierText = TextChild("scoreMultiplierText", cup);
				script.scoreMultiplierText.GetComponent<TextMesh>().text = "1X";
				return cup;
			}).ToArray();
			// This array of Rigidbody2D is parallel to cups, in the same order.
			cups.cup = cups.cups.Select(c => c.GetComponent<Rigidbody2D>()).ToArray();

			// AppManager fetches AdMobController from its own object, so both components are
			// placed together here.
			GameObject app = Make("AppManager");
			app.AddComponent<AdMobController>();
			app.AddComponent<AppManager>();

			// A player's 50 queued balls: kinematic until released, yellow as colour 0's balls are.
			static GameObject[] Balls(string name, string tag, Vector3 start)
			{
				// Each ball is named from the base name and its number 1 to 50, for example "Ball1
				// (7)".
				return Enumerable.Range(1, 50).Select(i =>
				{
					GameObject ball = Make(name + " (" + i + ")", tag);
					ball.transform.position = start;
					ball.AddComponent<Rigidbody2D>().isKinematic = true;
					ball.AddComponent<Collider2D>();
					ball.AddComponent<SpriteRenderer>().color = new Color(1, 1, 0, 1);
					return ball;
				}).ToArray();
			}

			// TextChild makes a child object that has both a TextMesh and a MeshRenderer.
			static GameObject TextChild(string name, GameObject parent)
			{
				GameObject text = Make(name, null, parent);
				text.AddComponent<TextMesh>();
				text.AddComponent<MeshRenderer>();
				return text;
			}
		}
	}
}
