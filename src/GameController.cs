using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;
using Facebook.Unity;
using VoxelBusters.iOSNativePlugins;
using VoxelBusters.NativePlugins;	
using VoxelBusters.Utility;


public class GameController : MonoBehaviour {

	/// <summary>
	/// The score.
	/// </summary>
	public int score;
	private int bestLevel;

	private int watchVideoOnlyOnce;


	/// <summary>
	/// The money.
	/// </summary>
	public int money;


	/// <summary>
	/// The cups.
	/// </summary>
	public GameObject[] cups;

	/// <summary>
	/// The color.
	/// </summary>
	private int color;

	private int tempScoreChanger = 20;	

	private int level = 1;

	/// <summary>
	/// The cup.
	/// </summary>
	private GameObject cup;

	/// <summary>
	/// The ball.
	/// </summary>
	private GameObject ball;


	/// <summary>
	/// The amount of balls.
	/// </summary>
	public int balls = 100;
	
	/// <summary>
	/// The ball counter.
	/// </summary>
	public int ballCounter;

	/// <summary>
	/// The ball counter for level.
	/// </summary>
	public int ballCounterForLevel;

	/// <summary>
	/// The score multiplier.
	/// </summary>
	public int scoreMultiplier = 1;

	/// <summary>
	/// The speed.
	/// </summary>
	public float speed = 1.5f;


	/// <summary>
	/// if game is over.
	/// </summary>
	private bool gameOver;
	private bool gameOverFade;

	/// <summary>
	/// if game has started.
	/// </summary>
	private bool gameStarted;


	/// <summary>
	/// The door closed.
	/// </summary>
	public GameObject doorClosed;

	/// <summary>
	/// The door opened.
	/// </summary>
	public GameObject doorOpened;

	/// <summary>
	/// The extra balls.
	/// </summary>
	public GameObject extraBalls;


	/// <summary>
	/// The sounds.
	/// </summary>
	private int Sounds;

	/// <summary>
	/// The level up source.
	/// </summary>
	public AudioSource levelUpSource;


	/// <summary>
	/// The end game source.
	/// </summary>
	public AudioSource endGameSource;


	/// <summary>
	/// The multiplier.
	/// </summary>
	public AudioSource multiplier;

	/// <summary>
	/// The multiplier reset.
	/// </summary>
	public AudioSource multiplierReset;


	/// <summary>
	/// The score text.
	/// </summary>
	public Text scoreText;

	/// <summary>
	/// The level text.
	/// </summary>
	public Text levelText;

	/// <summary>
	/// The balls text.
	/// </summary>
	public Text ballsText;


	/// <summary>
	/// The click to begin text.
	/// </summary>
	public Text clickToBeginText;


	/// <summary>
	/// The balls text fade.
	/// </summary>
	private bool ballsTextFade;

	/// <summary>
	/// Object fade on game start.
	/// </summary>
	private bool allObjectFadeGameStart;



	/// <summary>
	/// The home button.
	/// </summary>
	public GameObject homeButton;

	/// <summary>
	/// The sound on button.
	/// </summary>
	public GameObject soundOnButton;

	/// <summary>
	/// The sound off button.
	/// </summary>
	public GameObject soundOffButton;


	/// <summary>
	/// The rewarded vide UI.
	/// </summary>
	public GameObject rewardedVideoUI;


	/// <summary>
	/// The game over UI.
	/// </summary>
	public GameObject gameOverUI;

	/// <summary>
	/// The game over fader.
	/// </summary>
	public Image gameOverFader;


	/// <summary>
	/// The game over score text.
	/// </summary>
	public Text gameOverScoreText;

	/// <summary>
	/// The game over level text.
	/// </summary>
	public Text gameOverLevelText;



	/// <summary>
	/// The game over best score text.
	/// </summary>
	public Text gameOverBestScoreText;

	/// <summary>
	/// The game over best level text.
	/// </summary>
	public Text gameOverBestLevelText;


	/// <summary>
	/// The multiplier text.
	/// </summary>
	public Text multiplierText;

	/// <summary>
	/// The stop score multiplier.
	/// </summary>
	private bool stopScoreMultiplier;

	/// <summary>
	/// The fillrate.
	/// </summary>
	public float fillrate;

	/// <summary>
	/// The multiple bar.
	/// </summary>
	public GameObject multipleBar;

	private eShareOptions[] m_excludedOptions = new eShareOptions[0];



	void Start () {
		bestLevel = GameStateManager.highLevelOffline;

		Sounds = PlayerPrefs.GetInt ("SoundSettings");

//		Set SoundOn or SoundOff
		if (Sounds == 0) {
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		} else {
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
		}


		// Begin fading in.
		Fader.FadeIn = true;




	}

	void StartButtonPressed () {
		StartCoroutine(StartTheGame(1));
		SpawnCups ();
		gameStarted = true;
		allObjectFadeGameStart = true;
		homeButton.GetComponent<Animation>().Play ();
		soundOnButton.GetComponent<Animation>().Play ();
		soundOffButton.GetComponent<Animation>().Play ();
		Sounds = PlayerPrefs.GetInt ("SoundSettings");
	}


	void Update () {
		if (gameStarted && !gameOver) {
			if (cup.transform.position.x <= 1f && cup != null) {
				SpawnCups ();
			}
		}


		if (ballsTextFade) {
			ballsText.color = Color.Lerp (ballsText.color, new Color32(255,255,255,170), 2 * Time.deltaTime);
			if (ballsText.color == new Color32(255,255,255,170)) {
				ballsTextFade = false;
			}
		}

		if (allObjectFadeGameStart) {
			clickToBeginText.color = Color.Lerp (clickToBeginText.color, Color.clear, 6 * Time.deltaTime);
		}

		if (gameOverFade) {
			ballsText.color = Color.Lerp (ballsText.color, Color.clear, 4 * Time.deltaTime);
			gameOverFader.color = Color.Lerp (gameOverFader.color, new Color32(255,255,255,235), 4 * Time.deltaTime);
			levelText.color = Color.Lerp (levelText.color, Color.clear, 4 * Time.deltaTime);
			scoreText.color = Color.Lerp (scoreText.color, Color.clear, 4 * Time.deltaTime);

			if (ballsText.color == Color.clear && gameOverFader.color == new Color32(255,255,255,235) && scoreText.color == Color.clear && levelText.color == Color.clear) {
				gameOverFade = false;
			}
		}


	}

	public void AddScore () {
		scoreText.GetComponent<Text> ().text = score.ToString ();
		ChangeLevel ();
		CheckForScoreMultiplier ();
	}

	private void ChangeLevel () {
		if (level <= 30) {
			if (ballCounterForLevel >= tempScoreChanger) {
				if (level % 2 == 0 && level <= 29 && ballCounterForLevel >= tempScoreChanger) {
					color = color + 1;
				}
				level = level + 1;
				speed = speed + 0.1f;
				ballCounterForLevel = 0;
				tempScoreChanger += 5;
				BroadcastMessage ("ChangeSpeed", speed);
				if (Sounds == 0) {
					levelUpSource.Play ();
				}
			}
		}

		levelText.GetComponent<Text> ().text = "Level " + level;
	}

	private void SpawnCups () {
		int x = UnityEngine.Random.Range( 0, color + 1);

		cup = Instantiate(cups[x], new Vector3 (4.5f, -2f, -0.2f), Quaternion.identity) as GameObject;
		cup.transform.parent = transform;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Ball") {

				balls--;

			GameStateManager.onBallLost ();
			stopScoreMultiplier = true;
			CheckForScoreMultiplier ();

			ReleaseBall ();

			ballsText.GetComponent<Text>().text = balls.ToString();

			if (balls == 0) {
				GameOver ();
			}
		}
	}

	private void ReleaseBall () {
		ball = GameObject.Find ("Ball (" + (140 - balls) + ")");
		if (ball == null) {
			return;
		}
		ball.GetComponent<Rigidbody2D> ().isKinematic = false;
		ball.GetComponent<BallScript> ().CheckForSound ();
	}

	private void CheckForScoreMultiplier () {
		if (!stopScoreMultiplier) {
			fillrate += 0.05f;
			multipleBar.GetComponent<Image> ().fillAmount = fillrate;
			if (ballCounter >= 20) {
					scoreMultiplier++;
					BroadcastMessage ("ChangeMultiplier", scoreMultiplier);
				ballCounter = 0;
				fillrate = 0f;
				multipleBar.GetComponent<Image> ().fillAmount = 0f;
					if (Sounds == 0) {
						multiplier.Play ();
					}
				}

		} else if (stopScoreMultiplier) {
			if (Sounds == 0 && scoreMultiplier >= 2) {
				multiplierReset.Play ();
			}
			scoreMultiplier = 1;
			BroadcastMessage ("ChangeMultiplier", scoreMultiplier);
			stopScoreMultiplier = false;
			ballCounter = 0;
			fillrate = 0f;
			multipleBar.GetComponent<Image> ().fillAmount = 0f;
		}

		multiplierText.text = "x" + scoreMultiplier;
	}

	public void OpenDoors () {
		if (!gameStarted) {
					StartButtonPressed ();
		} else if (!gameOver) {
			doorClosed.SetActive (false);
			doorOpened.SetActive (true);
		}
	}

	public void CloseDoors () {
		doorClosed.SetActive (true);
		doorOpened.SetActive (false);
	}

	private void GameOver () {
		if (bestLevel < level) {
			PlayerPrefs.SetInt ("100BallzOfflineBestLevel", level);
			bestLevel = level;
		}

		if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && watchVideoOnlyOnce == 0) {
			OpenRewardedVideoLabel ();
			if (Sounds == 0) {
			endGameSource.Play ();
		}
		} else {
			if (watchVideoOnlyOnce != 2 && Sounds == 0) {
				endGameSource.Play ();
			}
				gameOver = true;
				gameOverFade = true;
				gameOverUI.SetActive (true);


				if (GameStateManager.Score < GameStateManager.highScoreOffline) {
					gameOverScoreText.text = GameStateManager.Score.ToString ();
					gameOverLevelText.text = "Level " + level;
					gameOverBestLevelText.text = "Level " + bestLevel;
					gameOverBestScoreText.text = GameStateManager.highScoreOffline.ToString ();
						}	else {
					gameOverScoreText.text = GameStateManager.Score.ToString ();

					gameOverLevelText.text = "Level " + level;
					gameOverBestLevelText.text = "Level " + bestLevel;
					gameOverBestScoreText.text = GameStateManager.Score.ToString ();

						
						
					}
				FindObjectOfType <AdManagerScript> ().CheckIfShowInterstitial ();
		}
	}

	private void OpenRewardedVideoLabel () {
		rewardedVideoUI.SetActive (true);
	}


	public void PlayRewardedVideo () {
		FindObjectOfType <AdManagerScript> ().showRewardedVideo ();
		Analitika.LogEvent ( "Buttons", "Click", "Play rewarded video", 1);
		Analitika.LogScreen ("Play Rewarded video");
	}

	public void SkipRewardedVideo () {
		watchVideoOnlyOnce = 2;
		GameOver ();
		rewardedVideoUI.GetComponent<Animation> ().Play ("RewardedVideoOut");
		Analitika.LogEvent ( "Buttons", "Click", "Skip rewarded video", 1);
		Analitika.LogScreen ("Skip Rewarded video");
	}

	public void RewardedVideoCompleted () {

			Instantiate (extraBalls, Vector2.zero, Quaternion.identity);
			balls = 40;
			ballsText.GetComponent<Text> ().text = balls.ToString ();
			ballsText.GetComponent<Text> ().color = Color.clear;
			watchVideoOnlyOnce++;
			GameStateManager.Instance.ExtraBallsComplete ();
			rewardedVideoUI.GetComponent<Animation> ().Play ("RewardedVideoOut");
			StartCoroutine (StartTheGame (1));
			Analitika.LogEvent ( "Buttons", "Click", "Rewarded video completed", 1);

	}

	IEnumerator StartTheGame (int i) {
		while (i < 41) {
			ball = GameObject.Find ("Ball (" + i + ")");
			if (ball == null) {
				break;
			}
			ball.GetComponent<Rigidbody2D> ().isKinematic = false;
			ball.GetComponent<BallScript> ().CheckForSound ();
			i++;
			if (i == 40) {
				ballsTextFade = true;
				allObjectFadeGameStart = false;
					clickToBeginText.gameObject.SetActive (false);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void HomeButton () {
		Fader.FadeOut = true;
		Fader.whatToDoNext = 1;
		Analitika.LogEvent ( "Buttons", "Click", "Normal Game Home Button", 1);
	}

	public void Restart () {
		Fader.FadeOut = true;
		Fader.whatToDoNext = 2;
		GameStateManager.Instance.StartGame ();
		Analitika.LogEvent ( "Buttons", "Click", "Normal Game Restart Button", 1);
	}

	/// <summary>
	/// Chalanges the friend.
	/// </summary>
	public void ChallangeFriend () {
		FBRequest.RequestChallenge (level);
		Analitika.LogEvent ( "Facebook", "ButtonClick", "Chanlange Friend", 1);
	}

	public void ShareWithFacebook () {
		if ( NPBinding.Sharing.IsFBShareServiceAvailable () )
		{
			GameStateManager.Instance.LoadScore ();
			FBShareComposer _composer	= new FBShareComposer();
			_composer.Text = "I just scored " + GameStateManager.Score + " points and reached level " + level + " in #100Balls ! Download now: https://download.example/100balls";
			_composer.AttachScreenShot();

			NPBinding.Sharing.ShowView(_composer, FinishedSharing);
			Analitika.LogEvent ("Facebook", "ButtonClick", "Share Screenshoot", 1);
		}

	}




	public		void	ShareOnTwitter ()
	{
		if ( NPBinding.Sharing.IsTwitterShareServiceAvailable () )
		{
			GameStateManager.Instance.LoadScore ();
			TwitterShareComposer _composer	= new TwitterShareComposer();
			_composer.Text	= "I just scored " + GameStateManager.Score + " points and reached level " + level + " in #100Balls ! Download now: https://download.example/100balls";
			_composer.AttachScreenShot();
			
			NPBinding.Sharing.ShowView(_composer, FinishedSharing);
			Analitika.LogEvent ("Share", "ButtonClick", "Twitter share", 1);
		}

		
	}
	
	/// <summary>
	/// Shows the other sharing options..
	/// </summary>
	public		void	ShareOther ()
	{
		GameStateManager.Instance.LoadScore ();
		ShareSheet _shareSheet			= new ShareSheet();
		_shareSheet.Text				= "I just scored " + GameStateManager.Score + " points and reached level " + level + " in #100Balls ! Download now: https://download.example/100balls";
		_shareSheet.ExcludedShareOptions = m_excludedOptions;
		
		// Attach screenshot
		_shareSheet.AttachScreenShot();
		
		NPBinding.UI.SetPopoverPointAtLastTouchPosition();
		NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
		Analitika.LogEvent ("Share", "ButtonClick", "Other Share", 1);
	}




	/// <summary>
	/// Turns sounds On and Off.
	/// </summary>
	public void SoundButton () {
		
		if (Sounds == 1) {
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
			Sounds = 0;
			PlayerPrefs.SetInt ("SoundSettings", Sounds);
			Music.audio.enabled = true;
			
			
		} else {
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
			Sounds = 1;
			PlayerPrefs.SetInt ("SoundSettings", Sounds);
			Music.audio.enabled = false;

		}
		
	}


	private	void	FinishedSharing ( eShareResult result ){

		
		Analitika.LogEvent ("Share", "ButtonClick", "Finished Sharing", 1);

		//Finished sharing, resume the game play
		Time.timeScale = 1;
		
	}
}
