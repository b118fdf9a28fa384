/*
 * Keeps one music player alive across scene loads, enabled only when the stored SoundSettings
 * value is 0. Whenever a clip ends, it plays the next of the first three clips, wrapping from 2
 * back to 0; since number starts at 0, the first clip chosen is index 1.
 */
using UnityEngine;

public class Music : MonoBehaviour 
{

	public AudioClip[] otherClip;
	public static AudioSource audio;
	int number;
	int sounds;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void Start()
	{
		audio = GetComponent<AudioSource>();
		sounds = PlayerPrefs.GetInt("SoundSettings");
		if (sounds == 0)
		{
			audio.enabled = true;
		}
	}

	void Update()
	{
		if (!audio.isPlaying && audio.enabled)
		{
			++number;
			if (number >= 3)
			{
				number = 0;
			}
			audio.clip = otherClip[number];
			audio.Play();
		}
	}

	public void ChangeMusic()
	{
		audio.clip = otherClip[3];
		audio.Play();
	}
}
