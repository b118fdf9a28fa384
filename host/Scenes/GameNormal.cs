// Scene "GameNormal": see ../shared/design.md for what it holds.
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		static void BuildGameNormal()
		{
			Make("Main Camera", "MainCamera").AddComponent<Camera>();
			GameObject holder = Make("GameController");
			holder.AddComponent<AudioSource>();
			holder.AddComponent<Collider2D>();
			GameControllerReverse controller = holder.AddComponent<GameControllerReverse>();
			// These fields are set before Wire, so the three end texts sit under endMenu and are
			// hidden along with it.
			controller.pauseMenu = Make("pauseMenu", null, holder);
			controller.endMenu = Make("endMenu", null, holder);
			controller.scoreFinalText = Make("scoreFinalText", null, controller.endMenu);
			controller.levelFinalText = Make("levelFinalText", null, controller.endMenu);
			controller.bestText = Make("bestText", null, controller.endMenu);
			// Wire returns the controller, so the black field it has just filled can be coloured
			// at once.
			Wire(controller).black.color = Color.black;
			// These fields are plain GameObjects, so each one gets its TextMesh here.
			foreach (GameObject text in new[] { controller.scoreFinalText, controller.levelFinalText, controller.bestText, controller.ballCounter, controller.scoreText, controller.levelText })
				text.AddComponent<TextMesh>();
			foreach (GameObject animated in new[] { controller.pauseButton, controller.tiltButton, controller.pauseMenu, controller.endMenu, controller.fader })
				animated.AddComponent<Animation>();
			controller.music.AddComponent<AudioSource>().clip = new AudioClip("music", 60);
			// Button makes a collider named and tagged alike, so the tap command finds it by
			// either. "Play" sits at the top level.
			Button("Play", null);
			Button("Pause", controller.pauseButton);
			Button("Tilt", controller.tiltButton);
			Button("Resume", controller.pauseMenu);
			// Each menu gets its own Restart and Quit. Find takes the first active match, so while
			// a menu is hidden only the other menu's buttons can be tapped.
			foreach (GameObject menu in new[] { controller.pauseMenu, controller.endMenu })
			{
				Button("Restart", menu);
				Button("Quit", menu);
				menu.SetActive(false);
			}
			Inactive(controller.tilt, controller.scoreFinalText, controller.levelFinalText, controller.bestText);

			// There are seven cups, each named and tagged with its colour name. All of them report
			// to the same controller.
			foreach (string cup in new[] { "Cup", "CupGreen", "CupBlue", "CupOrange", "CupPink", "CupPurple", "CupRed" })
			{
				GameObject go = Make(cup, cup);
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<Collider2D>();
				go.AddComponent<Rigidbody2D>();
				go.AddComponent<CupScriptReverse>().gameController = controller;
			}
			GameObject floor = Make("Floor");
			floor.AddComponent<Collider2D>();
			floor.AddComponent<FloorScriptReverse>().gameController = controller;
			// The 100 balls carry only a collider and the "Ball" tag.
			for (int i = 1; i <= 100; i++) Make("Ball (" + i + ")", "Ball").AddComponent<Collider2D>();
		}
	}
}
