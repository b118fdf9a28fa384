/*
 * A cup of the tilt game: it moves left at the speed GameControllerReverse saves as "Speed", following it
 * when it changes; a ball tagged "Ball" passing it adds the cup's points to GameControllerReverse.score.
 */
using UnityEngine;

public class CupScriptReverse : MonoBehaviour {

	public GameControllerReverse gameController;
	public int points = 3;

	void Update()
	{
		GetComponent<Rigidbody2D>().velocity = Vector2.left * PlayerPrefs.GetFloat("Speed");
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ball")
		{
			gameController.score += points;
		}
	}
}
