/*
 * Fades the scene's overlay. FadeIn clears it; FadeOut darkens it and then loads the next scene:
 * whatToDoNext 1 goes home (scene 1), 2 plays or restarts (scene 2).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
	public static bool FadeIn;
	public static bool FadeOut;
	public static int whatToDoNext;

	public Image overlay;
	public float fadeSpeed = 2f;

	void Update()
	{
		Color color = overlay.color;
		if (FadeOut)
		{
			FadeIn = false;
			color.a += fadeSpeed * Time.deltaTime;
			if (color.a >= 1)
			{
				color.a = 1;
				FadeOut = false;
				SceneManager.LoadScene(whatToDoNext);
			}
		}
		else if (FadeIn)
		{
			color.a -= fadeSpeed * Time.deltaTime;
			if (color.a <= 0)
			{
				color.a = 0;
				FadeIn = false;
			}
		}
		overlay.color = color;
	}
}
