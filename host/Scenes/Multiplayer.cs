// Scene "Multiplayer": see ../shared/design.md for what it holds.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static partial class Scenes
	{
		static void BuildMultiplayer()
		{
			GameObject zone = Make("GameController");
			zone.AddComponent<Collider2D>();
			var controller = zone.AddComponent<GameControllerOfflineMultiplayer>();
			// There are 15 cup prefabs with levels 0 to 14. Add wires each CupScriptMultiplayer
			// before the cup's other components are added.
			controller.cups = Enumerable.Range(0, 15).Select(level => Prefab("Cup" + level, cup =>
			{
				Add<CupScriptMultiplayer>(cup).level = level;
				cup.AddComponent<Rigidbody2D>();
				cup.AddComponent<Collider2D>();
				cup.AddComponent<SpriteRenderer>();
				cup.AddComponent<AudioSource>().clip = new AudioClip("cup", 1);
			})).ToArray();
			// The cups array is set first, because Wire leaves arrays to the builder. Wire then
			// creates the doors, buttons, sprites and texts.
			Wire(controller);
			controller.doorOpenedPlayer1.SetActive(false);
			controller.doorOpenedPlayer2.SetActive(false);
			// Both panels hidden, so that a door press starts the round.
			controller.shopButton.transform.localScale = controller.facecamButton.transform.localScale = Vector3.zero;
			controller.settingsButton.AddComponent<Animation>();
			controller.everyplyButton.AddComponent<Animation>();
			controller.settingsSprite.AddComponent<Image>();
			controller.everyplaySprite.AddComponent<Image>();
			// Both players start at score 0, "Level 1" and 50 balls.
			controller.scoreTextPlayer1.text = controller.scoreTextPlayer2.text = "0";
			controller.levelTextPlayer1.text = controller.levelTextPlayer2.text = "Level 1";
			controller.ballsTextPlayer1.text = controller.ballsTextPlayer2.text = "50";
			// The loop makes 75 balls per player, tagged BallPlayer1 and BallPlayer2. They are
			// named "Ball (i)" and "Ball1 (i)" so that their names never clash.
			for (int i = 1; i <= 75; i++)
			{
				Ball("Ball (" + i + ")", "BallPlayer1");
				Ball("Ball1 (" + i + ")", "BallPlayer2");
			}
			// This object is named and tagged "Destroy", the same as in the scene "Game".
			Make("Destroy", "Destroy").AddComponent<Collider2D>();

			// A ball of the first cup's colour, held until the controller releases it.
			static void Ball(string name, string tag)
			{
				GameObject ball = Make(name, tag);
				ball.AddComponent<Rigidbody2D>().isKinematic = true;
				ball.AddComponent<Collider2D>();
				// Color32(255, 255, 0, 255) is opaque yellow.
				ball.AddComponent<SpriteRenderer>().color = new Color32(255, 255, 0, 255);
			}
		}
	}
}
