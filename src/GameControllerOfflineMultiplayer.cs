/*
 * Runs a two-player offline round in which both players share one level, one speed and one cup
 * sequence, while each keeps separate ball counts, score text and doors. Before the round starts,
 * a tap on either player's door first collapses any open settings or recording panel, and starts
 * the round only once both are collapsed. Starting releases the first 26 pre-placed balls of each
 * player from kinematic hold and spawns a mirrored pair of cups. Update spawns the next pair
 * whenever player 1's cup reaches x <= 1. Each ball entering this object's trigger releases that
 * player's next ball by name, and ChangeLevel raises speed and cup variety as the level ball count
 * reaches growing thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;
using Facebook.Unity;
using VoxelBusters.iOSNativePlugins;


public class GameControllerOfflineMultiplayer : MonoBehaviour {

	/// <summary>
	/// The score.
	/// </summary>
	public int scorePlayer1;
	public int scorePlayer2;
	private int bestScore;
	private int bestLevel;

	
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
	
	/// <summary>
	/// Level ball count needed for the next level; it starts at 40 and grows by 10 per level, so
	/// leaving level 1 needs 40, level 2 needs 50 and level 3 needs 60.
	/// </summary>
	private int tempScoreChanger = 40;	
	
	private int level = 1;
	
	/// <summary>
	/// The cup.
	/// </summary>
	private GameObject cupPlayer1;
	private GameObject cupPlayer2;
	
	/// <summary>
	/// The ball.
	/// </summary>
	private GameObject ballPlayer1;
	private GameObject ballPlayer2;
	
	/// <summary>
	/// The amount of balls.
	/// </summary>
	public int ballsPlayer1 = 50;
	/// <summary>
	/// ReleaseBall uses 76 minus this value as the next ball's name index, so 50 here follows on
	/// from the 26 balls released at start (first loss: 76 - 49 = 27).
	/// </summary>
	public int ballsPlayer2 = 50;
	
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
	
	/// <summary>
	/// if game has started.
	/// </summary>
	private bool gameStarted;
	
	
	/// <summary>
	/// The doors of player 1.
	/// </summary>
	public GameObject doorClosedPlayer1;
	public GameObject doorOpenedPlayer1;
	
	/// <summary>
	/// The doors of player 2.
	/// </summary>
	public GameObject doorClosedPlayer2;
	public GameObject doorOpenedPlayer2;
	

	
	/// <summary>
	/// The sounds.
	/// </summary>
	private int sounds;
	
	/// <summary>
	/// The level up source.
	/// </summary>
	public AudioSource levelUpSource;

	
	/// <summary>
	/// The score text.
	/// </summary>
	public Text scoreTextPlayer1;
	public Text scoreTextPlayer2;
	
	/// <summary>
	/// The level text.
	/// </summary>
	public Text levelTextPlayer1;
	public Text levelTextPlayer2;
	
	/// <summary>
	/// The balls text.
	/// </summary>
	public Text ballsTextPlayer1;
	public Text ballsTextPlayer2;
	
	/// <summary>
	/// The click to begin text.
	/// </summary>
	public Text clickToBeginText;
	public Text clickToBeginText2;

	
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
	
	
	public GameObject shopButton;
	
	/// <summary>
	/// The record on button.
	/// </summary>
	public GameObject recordOnButton;
	
	/// <summary>
	/// The record off button.
	/// </summary>
	public GameObject recordOffButton;
	
	public GameObject watchReplayButton;


	/// <summary>
	/// The facecam button.
	/// </summary>
	public GameObject facecamButton;
	
	/// <summary>
	/// The settings button.
	/// </summary>
	public GameObject settingsButton;
	
	/// <summary>
	/// The everyplay button.
	/// </summary>
	public GameObject everyplyButton;
	
	/// <summary>
	/// The settings sprite.
	/// </summary>
	public GameObject settingsSprite;
	
	/// <summary>
	/// The everyplay sprite.
	/// </summary>
	public GameObject everyplaySprite;
	
	void Start () {
		// A SoundSettings value of 0 means sound is on; the level-up sound plays only when this is
		// 0.
		sounds = PlayerPrefs.GetInt ("SoundSettings");
	}
	
	void StartButtonPressed () {
		StartCoroutine(StartTheGame(1));
		SpawnCups ();
		gameStarted = true;
		allObjectFadeGameStart = true;
	}
	
	
	void Update () {
		if (gameStarted && !gameOver) {
			// Both cups are spawned together, so only player 1's cup position decides when the
			// next pair appears.
			if (cupPlayer1.transform.position.x <= 1f && cupPlayer1 != null) {
				SpawnCups ();
			}
		}
		
		
		// Each frame moves both texts a fraction of the way to translucent white; only player 1's
		// text is compared to end the fade, so player 2's text keeps whatever color it has at that
		// moment.
		if (ballsTextFade) {
			ballsTextPlayer1.color = Color.Lerp (ballsTextPlayer1.color, new Color32(255,255,255,170), 2 * Time.deltaTime);
			ballsTextPlayer2.color = Color.Lerp (ballsTextPlayer2.color, new Color32(255,255,255,170), 2 * Time.deltaTime);
			if (ballsTextPlayer1.color == new Color32(255,255,255,170)) {
				ballsTextFade = false;
			}
		}
		
		// Runs from the start press until StartTheGame reaches pair 25, which clears this flag and
		// hides these objects outright.
		if (allObjectFadeGameStart) {
			clickToBeginText.color = Color.Lerp (clickToBeginText.color, Color.clear, 3 * Time.deltaTime);
			clickToBeginText2.color = Color.Lerp (clickToBeginText2.color, Color.clear, 3 * Time.deltaTime);
			settingsSprite.GetComponent<Image> ().color = Color.Lerp (settingsSprite.GetComponent<Image> ().color, Color.clear, 3 * Time.deltaTime);
			everyplaySprite.GetComponent<Image> ().color = Color.Lerp (everyplaySprite.GetComponent<Image> ().color, Color.clear, 3 * Time.deltaTime);
		}
		
	}
	
	/// <summary>
	/// The shown score is a quarter of the stored value, rounded down by integer division, so 37
	/// shows as 9.
	/// </summary>
	public void AddScorePlayer1 () {
		scoreTextPlayer1.GetComponent<Text> ().text = (scorePlayer1 / 4).ToString ();
		ChangeLevel ();
	}

	public void AddScorePlayer2 () {
		scoreTextPlayer2.GetComponent<Text> ().text = (scorePlayer2 / 4).ToString ();
		ChangeLevel ();
	}
	
	/// <summary>
	/// The level is shared, so either player's scoring can trigger a level-up, and both level texts
	/// are rewritten every call.
	/// </summary>
	private void ChangeLevel () {
		if (level <= 30) {
			// The check runs while level is 30 or less, so the last level-up goes from 30 to 31.
			if (ballCounterForLevel >= tempScoreChanger) {
				// Cup variety grows when leaving the even levels 2 through 28, widening SpawnCups'
				// random prefab range; going from level 2 to 3 makes color 1, and after level 28
				// it reaches 14, so cups needs at least 15 prefabs by then.
				if (level % 2 == 0 && level <= 29 && ballCounterForLevel >= tempScoreChanger) {
					color = color + 1;
				}
				level = level + 1;
				speed = speed + 0.1f;
				ballCounterForLevel = 0;
				tempScoreChanger += 10;
				// Sent to this object and its children, which include the spawned cups because
				// SpawnCups parents them here.
				BroadcastMessage ("ChangeSpeed", speed);
								if (sounds == 0) {
										levelUpSource.Play ();
								}
			}
		}
		
		levelTextPlayer1.GetComponent<Text> ().text = "Level " + level;
		levelTextPlayer2.GetComponent<Text> ().text = "Level " + level;
	}
	
	private void SpawnCups () {
		// Random.Range with int bounds excludes the maximum, so the index is 0 through color.
		int x = UnityEngine.Random.Range( 0, color + 1);
		
		cupPlayer1 = Instantiate(cups[x], new Vector3 (4.5f, -3.25f, -0.2f), Quaternion.identity) as GameObject;
		cupPlayer1.transform.parent = transform;

		// Player 2 gets the same prefab at the point mirrored through the origin, flipped on both
		// axes so it faces the opposite side of the screen.
		cupPlayer2 = Instantiate(cups[x], new Vector3 (-4.5f, 3.25f, -0.2f), Quaternion.identity) as GameObject;
		cupPlayer2.transform.localScale = new Vector3 (-1, -1, 1);
		cupPlayer2.transform.parent = transform;


	}
	
	/// <summary>
	/// The ball's tag picks which player's count and text change; the two checks are independent.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "BallPlayer1") {
				ballsPlayer1--;
				ReleaseBallPlayer1 ();
			ballsTextPlayer1.GetComponent<Text>().text = ballsPlayer1.ToString();
		}

		if (other.tag == "BallPlayer2") {
				ballsPlayer2--;
				ReleaseBallPlayer2 ();
				ballsTextPlayer2.GetComponent<Text>().text = ballsPlayer2.ToString();
		}
	}
	
	private void ReleaseBallPlayer1 () {
		// If no ball carries that name, for example once the index passes the last placed ball,
		// nothing is released.
		ballPlayer1 = GameObject.Find ("Ball (" + (76 - ballsPlayer1) + ")");
		if (ballPlayer1 == null) {
			return;
		}
		ballPlayer1.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	private void ReleaseBallPlayer2 () {
		// Player 2's balls use the Ball1 prefix with the same numbering as player 1's.
		ballPlayer2 = GameObject.Find ("Ball1 (" + (76 - ballsPlayer2) + ")");
		if (ballPlayer2 == null) {
			return;
		}
		ballPlayer2.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	
	public void OpenDoorsPlayer1 () {
		if (!gameStarted) {
			// Before the round, a scale x of 1 on the shop or facecam button marks its panel as
			// open; open panels are closed first, and only when both read 0 does the tap start the
			// round.
			if (shopButton.GetComponent <RectTransform>().localScale.x == 1f && facecamButton.GetComponent <RectTransform>().localScale.x == 0f) {
				settingsButton.GetComponent<Animation>().Play ("SettingsAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 0f && facecamButton.GetComponent <RectTransform>().localScale.x == 1f) {
				everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 1f && facecamButton.GetComponent <RectTransform>().localScale.x == 1f) {
				settingsButton.GetComponent<Animation>().Play ("SettingsAnimationOut");
				everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 0f && facecamButton.GetComponent <RectTransform>().localScale.x == 0f) {
				// Scales between 0 and 1, as during a panel animation, match no branch, so the tap
				// is ignored.
				StartButtonPressed ();
			}
		} else {
			doorClosedPlayer1.SetActive (false);
			doorOpenedPlayer1.SetActive (true);
		}
	}
	
	public void CloseDoorsPlayer1 () {
		doorClosedPlayer1.SetActive (true);
		doorOpenedPlayer1.SetActive (false);
	}

	public void OpenDoorsPlayer2 () {
		if (!gameStarted) {
			if (shopButton.GetComponent <RectTransform>().localScale.x == 1f && facecamButton.GetComponent <RectTransform>().localScale.x == 0f) {
				settingsButton.GetComponent<Animation>().Play ("SettingsAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 0f && facecamButton.GetComponent <RectTransform>().localScale.x == 1f) {
				everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 1f && facecamButton.GetComponent <RectTransform>().localScale.x == 1f) {
				settingsButton.GetComponent<Animation>().Play ("SettingsAnimationOut");
				everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationOut");
			} else if (shopButton.GetComponent <RectTransform>().localScale.x == 0f && facecamButton.GetComponent <RectTransform>().localScale.x == 0f) {
				StartButtonPressed ();
			}
		} else {
			doorClosedPlayer2.SetActive (false);
			doorOpenedPlayer2.SetActive (true);
		}
	}
	
	public void CloseDoorsPlayer2 () {
		doorClosedPlayer2.SetActive (true);
		doorOpenedPlayer2.SetActive (false);
	}
	
	/// <summary>
	/// Toggles the settings panel only before the round, choosing the in or out clip from the shop
	/// button's current scale.
	/// </summary>
	public void Settings () {
		if (shopButton.GetComponent <RectTransform>().localScale.x == 0f && !gameStarted) {
			settingsButton.GetComponent<Animation>().Play ("SettingsAnimationIn");
		} else if ( shopButton.GetComponent <RectTransform>().localScale.x == 1f && !gameStarted) {
			settingsButton.GetComponent<Animation>().Play ("SettingsAnimationOut");
		}
	}
	
	/// <summary>
	/// Toggles the recording panel only before the round, choosing the in or out clip from the
	/// facecam button's current scale.
	/// </summary>
	public void Everyplay () {
		if (facecamButton.GetComponent <RectTransform>().localScale.x == 0f && !gameStarted) {
			everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationIn");
		} else if (facecamButton.GetComponent <RectTransform>().localScale.x == 1f && !gameStarted) {
			everyplyButton.GetComponent<Animation>().Play ("EveryplayAnimationOut");
		}
	}
	
	/// <summary>
	/// Releases ball pairs 1 through 26, one pair every 0.01 seconds of scaled time, and stops
	/// early if either player's ball of that number is missing.
	/// </summary>
	IEnumerator StartTheGame (int i) {
		while (i < 27) {
			ballPlayer1 = GameObject.Find ("Ball (" + i + ")");
			if (ballPlayer1 == null) {
				break;
			}
			ballPlayer1.GetComponent<Rigidbody2D> ().isKinematic = false;
			
			ballPlayer2 = GameObject.Find ("Ball1 (" + i + ")");
			if (ballPlayer2 == null) {
				break;
			}
			ballPlayer2.GetComponent<Rigidbody2D> ().isKinematic = false;
			i++;
			// i has already been incremented, so this fires after pair 25 and before pair 26; if
			// the loop breaks earlier, the start fade never ends and the start texts stay visible.
			if (i == 26) {
				ballsTextFade = true;
				allObjectFadeGameStart = false;
				settingsSprite.SetActive (false);
				everyplaySprite.SetActive (false);
				clickToBeginText.gameObject.SetActive (false);
				clickToBeginText2.gameObject.SetActive (false);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
}
