/* A ball of the normal game: its sound is on only while the sound setting is on (0). */
using UnityEngine;

public class BallScript : MonoBehaviour {

	public void CheckForSound () {
		GetComponent<AudioSource> ().enabled = PlayerPrefs.GetInt ("SoundSettings") == 0;
	}
}
