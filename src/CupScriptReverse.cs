/* A cup of the tilt game: a ball tagged "Ball" passing it adds the cup's points to GameControllerReverse.score. */
using UnityEngine;

public class CupScriptReverse : MonoBehaviour {

	public GameControllerReverse gameController;
	public int points = 3;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ball")
		{
			gameController.score += points;
		}
	}
}
