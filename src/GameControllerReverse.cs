/*
 * Runs one play session: it fades in a full-screen overlay and the music, then each frame turns
 * clicks into play, pause, resume, restart, tilt and quit actions, levels up on score gains and
 * ends the game when balls reach zero. Score and level are kept at three times their shown values
 * and divided by 3 for display. Coroutines share the pause, blocker and fade flags with Update and
 * drive timed menu animations through Time.timeScale. At game over the best score and level and an
 * ad counter are saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;


public class GameControllerReverse : MonoBehaviour {

	
	/// <summary>
	/// Update starts the game-over sequence once this reaches exactly 0; it starts at 100.
	/// </summary>
	public int balls;
	/// <summary>
	/// Raw score, three times the value shown; the display and leaderboard divide by 3.
	/// </summary>
	public int score;
	/// <summary>
	/// Score at the last level-up; the next level-up is measured from here.
	/// </summary>
	public int scoreChange;
	private int bestScore;
	private int bestLevel;
	public float speed;
	/// <summary>
	/// Stored as a multiple of 3: 3 shows as "Level 1", 6 as "Level 2".
	/// </summary>
	public int level;
	/// <summary>
	/// 1 enables sound effects; any other value keeps them silent.
	/// </summary>
	public int sfx;
	public int musicInt;
	public bool start;
	public bool blocker;
	public bool blockerTilt;
	public bool isPaused;
	public bool startFadeIn;
	public bool startFadeOut;
	public bool gameOver;
	public bool isFinished;
	public bool musicOut;
	public bool musicIn;
	public GameObject music;
	public GameObject tilt;
	public GameObject scoreFinalText;
	public GameObject levelFinalText;
	public GameObject bestText;
	public GameObject ballCounter;
	public GameObject scoreText;
	public GameObject levelText;

	public GameObject pauseButton;
	public GameObject tiltButton;
	public GameObject pauseMenu;

	public GameObject endMenu;
	public GameObject fader;







	
	public AudioClip levelup;
	public AudioClip end;
	public GUITexture black;
	/// <summary>
	/// Game overs counted since the last interstitial, persisted across sessions.
	/// </summary>
	public int chartboostCount;

	

	void Start () {

		GooglePlayGames.PlayGamesPlatform.Activate ();

		// Sizes the overlay to the full screen so the fades in Update cover the whole view.
		black.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		black.enabled = true;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		chartboostCount = PlayerPrefs.GetInt ("ChartBOOSTAds");
		
		bestScore = PlayerPrefs.GetInt ("NormalScore");
		bestLevel = PlayerPrefs.GetInt ("NormalLevel");
		
		balls = 100;
		level = 3;

		start = true;
		blocker = false;

		isPaused = false;
		startFadeIn = true;
		startFadeOut = false;
		isFinished = false;
		musicOut = false;
		musicIn = true;



		Time.timeScale = 1f;

		sfx = PlayerPrefs.GetInt ("SFXControl");
		musicInt = PlayerPrefs.GetInt ("MusicControl");

		// Speed is published as 0 until the Play target is clicked, then 1.2, then the raised
		// value at each early level-up.
		PlayerPrefs.SetFloat ("Speed", 0f);
		
		speed = 1.2f;
		
		score = 0;
		
		// Only 1 or 0 are handled; any other stored value leaves the music object as the scene has
		// it.
		if (musicInt == 1)
		{
			music.SetActive(true);	
			
		}
		
		else if (musicInt == 0)
		{
			music.SetActive(false);	
		}


		
		StartCoroutine(Begin());
	}
	
	
	// Update is called once per frame
	
	void Update () {

		// Fade-out wins over fade-in: it clears musicIn and drops volume by 0.5 per second.
		if (musicOut && musicInt == 1) 
		{
			musicIn = false;
			music.audio.volume -= Time.deltaTime * 0.5f;
		}
		
		// Raises volume by 0.1 per second only while it is at or below 0.5, so it settles just
		// above 0.5.
		if (musicIn && musicInt == 1 && music.audio.volume <= 0.5f) 
		{
			music.audio.volume += Time.deltaTime * 0.1f;
		}


		if (startFadeOut == true)
		{
			// Lerping by a frame-time fraction each frame approaches the target exponentially, so
			// the fade slows as it nears full black or clear.
			black.color = Color.Lerp(black.color, Color.black, 1.0f * Time.deltaTime);
		}
		
		if (startFadeIn == true)
		{
			black.color = Color.Lerp(black.color, Color.clear, 3.0f * Time.deltaTime);
		}

		
		// isFinished ensures the game-over coroutine starts once even though balls stays 0 on
		// later frames.
		if (balls == 0 && isFinished == false)
		{
			gameOver = true;
			StartCoroutine(GameOver());
			isFinished = true;
			
		}
		
		// A zero-direction 2D raycast at the pointer's world point returns the collider under it;
		// its tag selects the action.
		Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hitAction = Physics2D.Raycast(clickPosition, Vector2.zero);

		if (hitAction.collider != null)
		{
			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Play" && start == true)
			{
				start = false;
				pauseButton.animation.Play("PauseButtonFadeInStart");
				tiltButton.animation.Play("PauseButtonFadeInStart");
				PlayerPrefs.SetFloat("Speed", 1.2f);
			}
			

			// blocker stops a second Pause while one runs; it is cleared only at the end of
			// PauseOff.
			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Pause" && start == false && isPaused == false && blocker == false)
			{
				blocker = true;
				StartCoroutine(Pause());
			}
			
			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Resume" && start == false && isPaused == true)
			{
				isPaused = false;
				StartCoroutine(PauseOff());
			}
			
			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Restart" && start == false && isPaused == true)
			{
				isPaused = false;
				StartCoroutine(Restart());
			}

			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Tilt" && start == false && blockerTilt == false)
			{
				blockerTilt = true;
				StartCoroutine(Tilt());
			}
			
			if (Input.GetButtonDown("Fire1") && hitAction.collider.tag == "Quit" && start == false && isPaused == true)
			{
				isPaused = false;
				StartCoroutine(Quit());
			}





		}
		


		ballCounter.GetComponent<TextMesh> ().text = "" + balls;

		scoreText.GetComponent<TextMesh> ().text = "" + score / 3;
		
		levelText.GetComponent<TextMesh> ().text = "Level " + level / 3;





		
		// Each check resets scoreChange when it fires, so at most one level-up happens per frame.
		// Example: level 3, scoreChange 0, score 120 gives level 6 ("Level 2") and speed 1.3.
		// Below level 15 each step needs 120 raw points, then 240, 480 and 960.
		if (level < 15 && score - scoreChange >= 120)
		{
			Debug.Log("Levelup");
			
			speed += 0.1f;
			scoreChange = score;
			PlayerPrefs.SetFloat("Speed", speed);
			level += 3;

			
			if (sfx == 1)
			{
				audio.PlayOneShot(levelup);
			}
		}
		
		
		if (level < 30 && score - scoreChange >= 240)
		{
			Debug.Log("Levelup");
			
			speed += 0.1f;
			scoreChange = score;
			PlayerPrefs.SetFloat("Speed", speed);
			level += 3;

			
			if (sfx == 1)
			{
				audio.PlayOneShot(levelup);
			}
		}
		
		
		if (level < 60 && score - scoreChange >= 480)
		{
			Debug.Log("Levelup");
			
			speed += 0.1f;
			scoreChange = score;
			PlayerPrefs.SetFloat("Speed", speed);
			level += 3;

			
			if (sfx == 1)
			{
				audio.PlayOneShot(levelup);
			}
		}
		
		
		if (level < 90 && score - scoreChange >= 960)
		{
			Debug.Log("Levelup");

			speed += 0.1f;
			scoreChange = score;
			PlayerPrefs.SetFloat("Speed", speed);
			level += 3;

			
			if (sfx == 1)
			{
				audio.PlayOneShot(levelup);
			}
		}
		
		// From level 90 on, levels still rise every 1920 raw points but speed no longer increases.
		if (level < 3000 && score - scoreChange >= 1920)
		{
			Debug.Log("Levelup");
			
			scoreChange = score;
			level += 3;

			
			if (sfx == 1)
			{
				audio.PlayOneShot(levelup);
			}
			

		}




	}
	

	/// <summary>
	/// Recolors a cup and renames its tag once the level reaches its threshold. The new tag stops
	/// the same cup from matching again. Example: a CupBlue needs level 12, shown as "Level 4".
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "CupGreen" && level >= 6)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(90, 201, 75, 255);
			
			other.tag = "CupGreenActive";
		}
		
		if (other.tag == "CupBlue" && level >= 12)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(48, 155, 199, 255);
			
			other.tag = "CupBlueActive";
		}
		
		if (other.tag == "CupOrange" && level >= 18)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(248, 147, 40, 255);
			
			other.tag = "CupOrangeActive";
		}
		
		if (other.tag == "CupPink" && level >= 24)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(251, 85, 171, 255);
			
			other.tag = "CupPinkActive";
		}
		
		if (other.tag == "CupPurple" && level >= 30)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(138, 86, 202, 255);
			
			other.tag = "CupPurpleActive";
		}
		
		if (other.tag == "CupRed" && level >= 36)
		{
			other.GetComponent<SpriteRenderer> ().color = new Color32(212, 62, 62, 255);
			
			other.tag = "CupRedActive";
		}

	




	}

	
	IEnumerator Pause() {

		musicOut = true;

		// WaitForSeconds runs on scaled time, so the scale stays above zero until the menu
		// animation ends; setting it to 0 earlier would stop this coroutine.
		Time.timeScale = 0.95f;
		pauseButton.animation.Play("PauseButtonFadeOut");
		tiltButton.animation.Play("PauseButtonFadeOut");

		pauseMenu.SetActive(true);
		pauseMenu.animation.Play("FadeInGUI");
		fader.animation.Play("FadeInGUI");

		
		yield return new WaitForSeconds(1.1f);
		
		isPaused = true;
		tiltButton.SetActive(false);
		// Freezes gameplay only after the fade-in has finished.
		Time.timeScale = 0.0f;
		music.audio.Pause();

		musicOut = false;




		
		
	}

	
	IEnumerator PauseOff() {

		musicIn = true;
		tiltButton.SetActive(true);

		if (musicInt == 1)
		{
			music.audio.Play();
		}
		// Time must run again before the wait below, or the coroutine would never resume from
		// timeScale 0.
		Time.timeScale = 0.95f;
		pauseButton.animation.Play("PauseButtonFadeIn");
		tiltButton.animation.Play("PauseButtonFadeIn");
		
		
		fader.animation.Play("FadeOutGUI");
		pauseMenu.animation.Play("FadeOutGUI");
		
		yield return new WaitForSeconds(1.1f);

		pauseMenu.SetActive(false);
		
		blocker = false;
		Time.timeScale = 1.0f;



		
		
	}
	
	IEnumerator Restart() {

		startFadeOut = true;
		Time.timeScale = 0.95f;

		yield return new WaitForSeconds(1);
		
		Application.LoadLevel (Application.loadedLevel);
		
		
	}

	/// <summary>
	/// Shows the tilt object for about 1.2 seconds of scaled time, then allows another tilt.
	/// </summary>
	IEnumerator Tilt() {

		tilt.SetActive(true);

		Time.timeScale = 0.95f;
		yield return new WaitForSeconds(0.2f);

		Time.timeScale = 1.0f;
		yield return new WaitForSeconds(1);

		tilt.SetActive(false);
		blockerTilt = false;

	}


	
	IEnumerator Quit() {
		
		startFadeOut = true;
		Time.timeScale = 0.95f;
		yield return new WaitForSeconds(1);

		Application.LoadLevel ("MainMenu");
		
		
	}


	
	/// <summary>
	/// After 2 seconds the overlay stops fading in; after 4 more, music stops fading in.
	/// </summary>
	IEnumerator Begin() {
		
		
		yield return new WaitForSeconds(2f);

		startFadeIn = false;

		yield return new WaitForSeconds(4f);

		musicIn = false;

		
	}
	
	
	IEnumerator GameOver() {

		// Counts this game over before the ad checks at the end.
		chartboostCount++;
		PlayerPrefs.SetInt ("ChartBOOSTAds", chartboostCount);

		musicOut = true;

		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0.95f;


		if (sfx == 1)
		{
			audio.PlayOneShot(end);
		}


		isPaused = true;

		pauseButton.animation.Play("PauseButtonFadeOut");

		endMenu.SetActive(true);

		endMenu.animation.Play("FadeInGUI");
		fader.animation.Play("FadeInGUI");




		scoreFinalText.GetComponent<TextMesh> ().text = "" + score / 3;

		levelFinalText.GetComponent<TextMesh> ().text = "Level " + level / 3;


		// Best values are compared and stored as raw, unscaled numbers; only the text divides by
		// 3.
		if (bestScore < score)
		{
			PlayerPrefs.SetInt ("NormalScore", score);
			
			bestText.GetComponent<TextMesh>().text = "NEW PERSONAL BEST!";
		}
		
		else if (bestScore >= score)
		{
			bestText.GetComponent<TextMesh>().text = "Best score:  " + bestScore / 3 + " / Level " + bestLevel / 3;
		}
		
		
		if (bestLevel < level)
		{
			PlayerPrefs.SetInt ("NormalLevel", level);
		}


		
		yield return new WaitForSeconds(0.81f);
		scoreFinalText.SetActive(true);
		
		yield return new WaitForSeconds(0.51f);
		levelFinalText.SetActive(true);
		
		yield return new WaitForSeconds(0.65f);
		bestText.SetActive(true);



		// The second game over caches an interstitial and the third shows it. The counter then
		// goes back to 0, so the cycle repeats every three game overs.
		if (chartboostCount >= 2)
		{
			Chartboost.CBBinding.cacheInterstitial("Default");
			Debug.Log("CACHE");
		}
		
		if (chartboostCount >= 3)
		{
			Chartboost.CBBinding.showInterstitial("Default");
			chartboostCount -= chartboostCount;
			PlayerPrefs.SetInt ("ChartBOOSTAds", chartboostCount);
			
			Debug.Log("SHOW");
		}




		Social.ReportScore(score / 3, "YOUR_LEADERBOARD_ID", (bool success) => 
		                   {
			// handle success or failure
		});



		
		
	}
	
	
	
	
	

}
