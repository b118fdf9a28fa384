// Scene "Game": see ../shared/design.md for what it holds.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static partial class Scenes
	{
		static void BuildGame()
		{
			// GameController's object is also its zone: a ball that reaches it is lost.
			GameObject controller = Make("GameController");
			controller.AddComponent<Collider2D>();
			controller.AddComponent<AdManagerScript>();
			GameController game = controller.AddComponent<GameController>();
			// These five fields are set before Wire, which fills only empty fields. That keeps the
			// four texts nested under gameOverUI instead of each being given its own object under
			// the controller.
			game.gameOverUI = Make("gameOverUI", null, controller);
			game.gameOverScoreText = Make("gameOverScoreText", null, game.gameOverUI).AddComponent<Text>();
			game.gameOverLevelText = Make("gameOverLevelText", null, game.gameOverUI).AddComponent<Text>();
			game.gameOverBestScoreText = Make("gameOverBestScoreText", null, game.gameOverUI).AddComponent<Text>();
			game.gameOverBestLevelText = Make("gameOverBestLevelText", null, game.gameOverUI).AddComponent<Text>();
			Wire(game);
			// Wire has created rewardedVideoUI, doorOpened and the buttons by this point, so they
			// can be given components or hidden here.
			game.gameOverUI.SetActive(false);
			game.rewardedVideoUI.AddComponent<Animation>();
			game.rewardedVideoUI.SetActive(false);
			game.doorOpened.SetActive(false);
			foreach (GameObject button in new[] { game.homeButton, game.soundOnButton, game.soundOffButton }) button.AddComponent<Animation>();
			game.multipleBar.AddComponent<Image>().fillAmount = 0;
			game.scoreText.text = "0";
			game.levelText.text = "Level 1";
			game.ballsText.text = game.balls.ToString();
			game.multiplierText.text = "x1";
			game.clickToBeginText.text = "Tap to begin";
			// Prefab calls its fill action before returning, so each cup captures the loop's
			// current i. The 15 cups get levels 0 to 14.
			game.cups = new GameObject[15];
			for (int i = 0; i < game.cups.Length; i++)
				game.cups[i] = Prefab("Cup" + i, cup =>
				{
					cup.AddComponent<Rigidbody2D>();
					cup.AddComponent<Collider2D>();
					cup.AddComponent<SpriteRenderer>();
					cup.AddComponent<CupScriptNormal>().level = i;
				});
			// The prefab holds 40 kinematic balls, numbered 1 to 40, as its children. A further
			// 140 balls are placed in the scene itself.
			game.extraBalls = Prefab("ExtraBalls", extra => { for (int i = 1; i <= 40; i++) MakeBall(i, extra); });
			for (int i = 1; i <= 140; i++) MakeBall(i, null);
			// The object is named and tagged "Destroy", so Find reaches it either way.
			Make("Destroy", "Destroy").AddComponent<Collider2D>();
			Add<Fader>(Make("Fader"));
		}

		static void MakeBall(int number, GameObject parent)
		{
			GameObject ball = Make("Ball (" + number + ")", "Ball", parent);
			ball.AddComponent<Rigidbody2D>().isKinematic = true;
			ball.AddComponent<Collider2D>();
			ball.AddComponent<SpriteRenderer>();
			ball.AddComponent<AudioSource>();
			ball.AddComponent<BallScript>();
		}
	}
}
