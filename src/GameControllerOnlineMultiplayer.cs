/*
 * Runs a two-player round on one screen. A player's door press first closes any open settings or
 * replay panel, and once both are closed it starts the game; after that, the same press swaps that
 * player's door sprites. Starting releases the first 26 numbered balls per player through a
 * coroutine and spawns a mirrored pair of cups. Update spawns a new pair whenever player 1's cup
 * reaches x ≤ 1. Balls entering this object's trigger lower that player's count and free the next
 * ball, and each score update calls ChangeLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControllerOnlineMultiplayer : MonoBehaviour 
{
	public int scorePlayer1;
	public int scorePlayer2;
	int bestScore;
	int bestLevel;
	public int money;
	public GameObject[] cups;
	int color;
	GameObject cupPlayer1;
	GameObject cupPlayer2;
	GameObject ballPlayer1;
	GameObject ballPlayer2;
	public int ballCounter;
	public int ballCounterForLevel;
	/// <summary>
	/// Number of balls needed to reach the next level. It starts at 40 and grows by 10 after each
	/// level-up, so the thresholds run 40, 50, 60 and so on.
	/// </summary>
	int tempScoreChanger = 40;
	int level = 1;
	public int ballsPlayer1 = 50;
	public int ballsPlayer2 = 50;
	public int scoreMultiplier = 1;
	public float speed = 1.5f;
	bool gameOver;
	bool gameStarted;
	public GameObject doorClosedPlayer1;
	public GameObject doorOpenedPlayer1;
	public GameObject doorClosedPlayer2;
	public GameObject doorOpenedPlayer2;
	/// <summary>
	/// ChangeLevel plays the level-up sound only while this is 0.
	/// </summary>
	int sounds;

	public AudioSource levelUpSource;

	public Text scoreTextPlayer1;
	public Text scoreTextPlayer2;
	public Text levelTextPlayer1;
	public Text levelTextPlayer2;
	public Text ballsTextPlayer1;
	public Text ballsTextPlayer2;

	public Text clickToBeginText;
	public Text clickToBeginText2;

	bool ballsTextFade;
	bool allObjectFadeGameStart;

	public GameObject homeButton;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public GameObject shopButton;
	public GameObject recordOnButton;
	public GameObject recordOffButton;
	public GameObject watchReplayButton;
	public GameObject facecamButton;
	public GameObject settingsButton;
	public GameObject everyplyButton;
	public GameObject settingsSprite;
	public GameObject everyplaySprite;


	void Start()
	{
	
	}


	/// <summary>
	/// The coroutine, the first cup pair and the fade flag all start together, so the first cups
	/// appear while balls are still being released.
	/// </summary>
	void StartButtonPressed()
	{
		StartCoroutine(StartTheGame(1));
		SpawnCups();
		gameStarted = true;

		allObjectFadeGameStart = true;
	}


	void Update()
	{
		if (gameStarted && !gameOver)
		{
			if (cupPlayer1.transform.position.x <= 1 && cupPlayer1 != null)
			{
				SpawnCups();
			}
		}

		if (ballsTextFade)
		{
			// Each frame moves the colour a fraction 2·deltaTime of the remaining distance toward
			// semi-transparent white, so it approaches the target rather than reaching it in a
			// fixed time.
			ballsTextPlayer1.color = Color.Lerp(ballsTextPlayer1.color, new Color32(255, 255, 255, 170), 2 * Time.deltaTime);
			ballsTextPlayer2.color = Color.Lerp(ballsTextPlayer2.color, new Color32(255, 255, 255, 170), 2 * Time.deltaTime);
			// Only player 1's colour is compared, and the comparison needs an exact match before
			// the flag is cleared.
			if (ballsTextPlayer1.color == new Color32(255, 255, 255, 170))
			{
				ballsTextFade = false;
			}
		}

		// Runs until StartTheGame clears the flag and deactivates these objects once 25 balls have
		// been released.
		if (allObjectFadeGameStart)
		{
			clickToBeginText.color = Color.Lerp(clickToBeginText.color, Color.clear, 3 * Time.deltaTime);
			clickToBeginText2.color = Color.Lerp(clickToBeginText2.color, Color.clear, 3 * Time.deltaTime);
			settingsSprite.GetComponent<Image>().color = Color.Lerp(settingsSprite.GetComponent<Image>().color, Color.clear, 3 * Time.deltaTime);
			everyplaySprite.GetComponent<Image>().color = Color.Lerp(everyplaySprite.GetComponent<Image>().color, Color.clear, 3 * Time.deltaTime);
		}
	}


	public void AddScorePlayer1()
	{
		// The label shows a quarter of the raw score, for example a raw 37 shows as 9 under
		// integer division.
		scoreTextPlayer1.GetComponent<Text>().text = (scorePlayer1 / 4).ToString();	
		ChangeLevel();
	}

	public void AddScorePlayer2()
	{
		scoreTextPlayer2.GetComponent<Text>().text = (scorePlayer2 / 4).ToString();	
		ChangeLevel();
	}

	/// <summary>
	/// Both players share one level, so a score from either player can advance it, and both level
	/// labels are always rewritten.
	/// </summary>
	void ChangeLevel()
	{
		if (level <= 30 && ballCounterForLevel >= tempScoreChanger)
		{
			// The cup colour range widens only when leaving an even level. Levels 2→3, 4→5 and so
			// on up to 28→29 each add one colour, which gives color 14 at most.
			if (level % 2 == 0 && level <= 29	 && ballCounterForLevel >= tempScoreChanger)
			{
				++color;
			}
			++level;
			speed += 0.1f;
			ballCounterForLevel = 0;
			tempScoreChanger += 10;
			// Sends the new speed to every component on this object and its children, which
			// includes the cups parented here in SpawnCups.
			BroadcastMessage("ChangeSpeed", speed);
			if (sounds == 0)
			{
				levelUpSource.Play();
			}
		}
		levelTextPlayer1.GetComponent<Text>().text = "Level " + level;
		levelTextPlayer2.GetComponent<Text>().text = "Level " + level;
	}


	void SpawnCups()
	{
		// The integer Random.Range excludes the upper bound, so the index runs from 0 to color and
		// cups needs at least color+1 entries.
		int number = Random.Range(0, color + 1);
		cupPlayer1 = Instantiate(cups[number], new Vector3(4.5f, -3.25f, -0.2f), Quaternion.identity) as GameObject;
		cupPlayer1.transform.parent = transform;
		// Player 2's cup sits at the point-mirrored position, and the scale of -1 on both axes
		// turns it upside down to match.
		cupPlayer2 = Instantiate(cups[number], new Vector3(-4.5f, 3.25f, -0.2f), Quaternion.identity) as GameObject;
		cupPlayer2.transform.localScale = new Vector3(-1, -1, 1);
		cupPlayer2.transform.parent = transform;
	}


	/// <summary>
	/// Triggers when ball collide with Balls out zone
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		// The tag decides which player loses a ball. A ball with neither tag changes nothing.
		if (other.tag == "BallPlayer1")
		{
			ballsPlayer1 -= 1;
			ReleaseBallPlayer1();
			ballsTextPlayer1.GetComponent<Text>().text = ballsPlayer1.ToString();
		}
		if (other.tag == "BallPlayer2")
		{
			ballsPlayer2 -= 1;
			ReleaseBallPlayer2();
			ballsTextPlayer2.GetComponent<Text>().text = ballsPlayer2.ToString();
		}
	}


	void ReleaseBallPlayer1()
	{
		// Maps the remaining count to the next ball name. With 50 balls, the first loss leaves 49,
		// which finds "Ball (27)" and continues right after the 26 released at start. A missing
		// ball just returns.
		ballPlayer1 = GameObject.Find("Ball (" + (76 - ballsPlayer1) + ")");
		if (ballPlayer1 == null)
		{
			return;
		}
		ballPlayer1.GetComponent<Rigidbody2D>().isKinematic = false;
	}

	void ReleaseBallPlayer2()
	{
		ballPlayer2 = GameObject.Find("Ball1 (" + (76 - ballsPlayer2) + ")");
		if (ballPlayer2 == null)
		{
			return;
		}
		ballPlayer2.GetComponent<Rigidbody2D>().isKinematic = false;
	}


	public void OpenDoorsPlayer1()
	{
		if (!gameStarted)
		{
			// A button's x scale of 1 or 0 marks whether its panel is shown. Any open panel is
			// closed first, and the game starts only when both scales read 0.
			if (shopButton.GetComponent<RectTransform>().localScale.x == 1 && facecamButton.GetComponent<RectTransform>().localScale.x == 0)
			{
				settingsButton.GetComponent<Animation>().Play("SettingsAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 0 && facecamButton.GetComponent<RectTransform>().localScale.x == 1)
			{
				everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 1 && facecamButton.GetComponent<RectTransform>().localScale.x == 1)
			{
				settingsButton.GetComponent<Animation>().Play("SettingsAnimationOut");
				everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 0 && facecamButton.GetComponent<RectTransform>().localScale.x == 0)
			{
				StartButtonPressed();
			}
		}
		else
		{
			doorClosedPlayer1.SetActive(false);
			doorOpenedPlayer1.SetActive(true);
		}
	}

	public void CloseDoorsPlayer1()
	{
		doorClosedPlayer1.SetActive(true);
		doorOpenedPlayer1.SetActive(false);
	}

	public void OpenDoorsPlayer2()
	{
		if (!gameStarted)
		{
			if (shopButton.GetComponent<RectTransform>().localScale.x == 1 && facecamButton.GetComponent<RectTransform>().localScale.x == 0)
			{
				settingsButton.GetComponent<Animation>().Play("SettingsAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 0 && facecamButton.GetComponent<RectTransform>().localScale.x == 1)
			{
				everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 1 && facecamButton.GetComponent<RectTransform>().localScale.x == 1)
			{
				settingsButton.GetComponent<Animation>().Play("SettingsAnimationOut");
				everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationOut");
			}
			else if (shopButton.GetComponent<RectTransform>().localScale.x == 0 && facecamButton.GetComponent<RectTransform>().localScale.x == 0)
			{
				StartButtonPressed();
			}
		}
		else
		{
			doorClosedPlayer2.SetActive(false);
			doorOpenedPlayer2.SetActive(true);
		}
	}

	public void CloseDoorsPlayer2()
	{
		doorClosedPlayer2.SetActive(true);
		doorOpenedPlayer2.SetActive(false);
	}


	public void Settings()
	{
		// Toggles the settings panel by its current scale. It does nothing once the game has
		// started or if the scale is neither 0 nor 1.
		if (shopButton.GetComponent<RectTransform>().localScale.x == 0 && !gameStarted)
		{
			settingsButton.GetComponent<Animation>().Play("SettingsAnimationIn");
		}
		else if (shopButton.GetComponent<RectTransform>().localScale.x == 1 && !gameStarted)
		{
			settingsButton.GetComponent<Animation>().Play("SettingsAnimationOut");
		}
	}

	public void Everyplay()
	{
		if (facecamButton.GetComponent<RectTransform>().localScale.x == 0 && !gameStarted)
		{
			everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationIn");
		}
		else if (facecamButton.GetComponent<RectTransform>().localScale.x == 1 && !gameStarted)
		{
			everyplyButton.GetComponent<Animation>().Play("EveryplayAnimationOut");
		}
	}


	IEnumerator StartTheGame(int i)
	{
		// Releases the balls named 1 through 26 for each player, 0.01 s apart. A missing name
		// stops the loop early.
		while (i < 27)
		{
			ballPlayer1 = GameObject.Find("Ball (" + i + ")");
			if (ballPlayer1 == null)
			{
				break;
			}
			else
			{
				ballPlayer1.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			ballPlayer2 = GameObject.Find("Ball1 (" + i + ")");
			if (ballPlayer2 == null)
			{
				break;
			}
			else
			{
				ballPlayer2.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			i++;

			// Reached right after ball 25 is freed. The intro fade ends and its objects are hidden
			// one step before the last ball drops.
			if (i == 26)
			{
				ballsTextFade = true;
				allObjectFadeGameStart = false;
				settingsSprite.SetActive(false);
				everyplaySprite.SetActive(false);
				clickToBeginText.gameObject.SetActive(false);
				clickToBeginText2.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.01f);
		}
	}


}
