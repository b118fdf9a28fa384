/* The zone below the tilt game's cups: a ball tagged "Ball" falling into it takes one from GameControllerReverse.balls. */
using UnityEngine;

public class FloorScriptReverse : MonoBehaviour {

	public GameControllerReverse gameController;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ball")
		{
			gameController.balls--;
		}
	}
}
