/*
 * On the first run this boot script saves default settings: one ball colour, sound effects on and
 * music on. It then sets the music volume, waits a second, plays the black overlay's animation and
 * loads the main menu a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class OnApplicationStart : MonoBehaviour 
{
	public GameObject bannerAd;
    public GameObject black;
    public GameObject musicObj;
    public int onlyOnce;
    public int music;

	void Start () 
    {
		onlyOnce = PlayerPrefs.GetInt ("SamEnkratKoSeZazene");
		if (onlyOnce == 0)
		{
            PlayerPrefs.SetInt("Cups", 1);
			PlayerPrefs.SetInt("SFXControl", 1);
			PlayerPrefs.SetInt("MusicControl", 1);

            onlyOnce = 1;
			PlayerPrefs.SetInt("SamEnkratKoSeZazene", onlyOnce);
		}

		//enable music
		music = PlayerPrefs.GetInt("MusicControl");
		// Only a value of 1 changes the volume; with 0 the AudioSource keeps whatever volume it
		// already has.
		if (music == 1)
        {
			musicObj.GetComponent<AudioSource>().volume = 0.75f;
		}

        StartCoroutine (LoadLevel());
	}

	IEnumerator LoadLevel ()
	{
		yield return new WaitForSeconds (1f);
		black.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (1f);
		Application.LoadLevel ("MainMenu");
	}
}
