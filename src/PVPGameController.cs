/*
 * Runs one two-player round and the stored win tally around it. StartTheGame releases the first 26
 * balls for each side, unlocks the doors and sets the cups moving through
 * CupsControllerPVP.ChangeSpeed. Balls reaching this object's trigger are counted off and replaced
 * from the queue. Score calls feed LevelCheck, which speeds the cups up and widens their colour
 * range. When a player runs out of balls, CheckForGameOver decides whether the round ends.
 * FinalGameOver then runs once to record the win and handle ads; the isStarted, blockDoors,
 * gameOver and finalGameOver flags gate all of this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PVPGameController : MonoBehaviour
{
    public GameObject[] ballsPlayer1;
    public GameObject[] ballsPlayer2;
    private ObscuredInt scorePlayer1 = 0;
    private ObscuredInt scorePlayer2 = 0;
    private ObscuredInt player1TotalWins;
    private ObscuredInt player2TotalWins;
    private ObscuredInt level = 1;
    public ObscuredInt scoreMultiplier = 1;
    /// <summary>
    /// Number of scoring calls needed for the next level; it starts at 40 and grows by 10 after
    /// each level.
    /// </summary>
    private ObscuredInt tempScoreChanger = 40;
    /// <summary>
    /// Balls each player still has; Start sets it to 50, and reaching 0 ends that player's part.
    /// </summary>
    private int ballCountPlayer1;
    private int ballCountPlayer2;
    /// <summary>
    /// Index of the next queued ball to release. The ball arrays therefore need at least 50
    /// entries, because this index can reach 49.
    /// </summary>
    private int spawnBallCountPlayer1;
    private int spawnBallCountPlayer2;
    public Text scorePlayer1Text;
    public Text scorePlayer2Text;
    public Text ballsLeftPlayer1Text;
    public Text ballsLeftPlayer2Text;
    public Text levelPlayer1Text;
    public Text levelPlayer2Text;
    public Animation mainMenuAnimation;
    public Animation mainCanvasControl;
    private bool blockDoors = true;
    public Animator doorAnimatorPlayer1;
    public Animator doorAnimatorPlayer2;
    public CupsControllerPVP cupsController;
    private ObscuredInt ballCounterForLevel;
    /// <summary>
    /// Per-ball state: 0 means the ball is lost on its next trigger hit, and 1 means it gets one
    /// more pass.
    /// </summary>
    public Dictionary<GameObject, int> ballDictionary1 = new Dictionary<GameObject, int>();
    public Dictionary<GameObject, int> ballDictionary2 = new Dictionary<GameObject, int>();
    private bool isStarted;
    private bool gameOverPlayer1;
    private bool gameOverPlayer2;
    public AudioSource levelAudio;
    public AudioSource gameOverAudio;
    public int Sounds;
    private int ads;
    private bool finalGameOver;
    public Text menuPlayer1Total;
    public Text menuPlayer2Total;
    public Text gameOverPlayer1Total;
    public Text gameOverPlayer2Total;
    public Text gameOverText1;
    public Text gameOverText2;
    private AppManager appManager;
    private bool blocker = false;



    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        foreach (GameObject ball in ballsPlayer1)
        {
            ballDictionary1.Add(ball, 0);
        }

        foreach (GameObject ball2 in ballsPlayer2)
        {
            ballDictionary2.Add(ball2, 0);
        }

        ballCountPlayer1 = 50;
        ballCountPlayer2 = 50;

        // PlayerPrefs.GetInt returns 0 for a missing key, and 0 is the value every sound check
        // here treats as sound on.
        Sounds = PlayerPrefs.GetInt("SoundSettings");

        player1TotalWins = ObscuredPrefs.GetInt("Player1ScoreBattle");
        player2TotalWins = ObscuredPrefs.GetInt("Player2ScoreBattle");

        menuPlayer1Total.text = player1TotalWins.ToString();
        menuPlayer2Total.text = player2TotalWins.ToString();

        ads = PlayerPrefs.GetInt("Ads");

        StartCoroutine(StartWait());

        if (appManager == null)
        {
            appManager = FindObjectOfType<AppManager>();
        }
    }

    IEnumerator StartWait()
    {
        yield return new WaitForSeconds(0.5f);

        AppManager.CheckForRateMyApp();
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so Escape acts only on the menu (not started) or when both
        // players are out. The first press sends the Android activity to the background, and the
        // next press only clears blocker.
        if (Input.GetKeyDown(KeyCode.Escape) && blocker == false && isStarted == false || Input.GetKeyDown(KeyCode.Escape) && blocker == false && gameOverPlayer1 && gameOverPlayer2)
        {
            blocker = true;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call<bool>("moveTaskToBack", true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && blocker == true && isStarted == false || Input.GetKeyDown(KeyCode.Escape) && blocker == true && gameOverPlayer1 && gameOverPlayer2)
        {
            blocker = false;
        }
    }

    public void OpenDoorPlayer1()
    {
        // Opening needs a running round, a player who is still in, doors unlocked after the first
        // spawn, and an unpaused time scale. Closing skips the player check, so a door can still
        // close after its player is out.
        if (isStarted && !gameOverPlayer1 && blockDoors == false && Time.timeScale == 1)
        {
            doorAnimatorPlayer1.SetBool("Pressed", true);
        }
    }

    public void CloseDoorPLayer1()
    {
        if (isStarted && blockDoors == false && Time.timeScale == 1)
        {
            doorAnimatorPlayer1.SetBool("Pressed", false);
        }
    }

    public void OpenDoorPlayer2()
    {
        if (isStarted && !gameOverPlayer2 && blockDoors == false && Time.timeScale == 1)
        {
            doorAnimatorPlayer2.SetBool("Pressed", true);
        }
    }

    public void CloseDoorPLayer2()
    {
        if (isStarted && blockDoors == false && Time.timeScale == 1)
        {
            doorAnimatorPlayer2.SetBool("Pressed", false);
        }
    }

    public void StartTheGame()
    {
        if (!isStarted)
        {
            StartCoroutine(SpawnFirstBalls());
            mainMenuAnimation.Play();
            // cupSpeed starts at 0, so this first call is what sets the cups moving at 1.5.
            cupsController.ChangeSpeed(1.5f, 0);
            isStarted = true;
            StartCoroutine(StartAnim());

            Fabric.Answers.Answers.LogLevelStart("PVP Mode", customAttributes: null);

            if (Sounds == 0)
            {
                gameObject.GetComponent<MainMenuScript>().click.Play();
            }

            mainCanvasControl.gameObject.SetActive(false);
        }        
    }

    public void Reset()
    {
        // Tallies are zeroed and saved only in the "Yes" callback. The "Reset Stats" event below
        // is logged when the method runs, whatever the choice.
        MobileNative.Alert("Reset?", "Both players will start from 0.", "Yes", () =>
        {
            player1TotalWins = 0;
            player2TotalWins = 0;


            ObscuredPrefs.SetInt("Player1ScoreBattle", 0);
            ObscuredPrefs.SetInt("Player2ScoreBattle", 0);

            menuPlayer1Total.text = player1TotalWins.ToString();
            menuPlayer2Total.text = player2TotalWins.ToString();
            
            gameOverPlayer1Total.text = player1TotalWins.ToString();
            gameOverPlayer2Total.text = player2TotalWins.ToString();

            Fabric.Answers.Answers.LogContentView("Reset Stats - Yes", "Buttons", "buttonResetStatsYes", customAttributes: null);
        }, "No", () =>
        {
            Fabric.Answers.Answers.LogContentView("Reset Stats - No", "Buttons", "buttonResetStatsNo", customAttributes: null);
        }, null, null);

        Fabric.Answers.Answers.LogContentView("Reset Stats", "Buttons", "buttonResetStats", customAttributes: null);
    }

    void UpdateScore()
    {
        // Only a strict win increments and saves a tally. On a draw both tallies are just
        // redisplayed.
        if (scorePlayer1 > scorePlayer2)
        {
            player1TotalWins++;
            ObscuredPrefs.SetInt("Player1ScoreBattle", player1TotalWins);

            gameOverPlayer1Total.text = player1TotalWins.ToString();
            gameOverPlayer2Total.text = player2TotalWins.ToString();

            gameOverText1.text = "YOU WON";
            gameOverText2.text = "YOU LOST";
        }
        else if (scorePlayer2 > scorePlayer1)
        {
            player2TotalWins++;
            ObscuredPrefs.SetInt("Player2ScoreBattle", player2TotalWins);

            gameOverPlayer1Total.text = player1TotalWins.ToString();
            gameOverPlayer2Total.text = player2TotalWins.ToString();

            gameOverText1.text = "YOU LOST";
            gameOverText2.text = "YOU WON";
        }
        else if (scorePlayer1 == scorePlayer2)
        {
            gameOverPlayer1Total.text = player1TotalWins.ToString();
            gameOverPlayer2Total.text = player2TotalWins.ToString();

            gameOverText1.text = "DRAW";
            gameOverText2.text = "DRAW";
        }

        Fabric.Answers.Answers.LogLevelEnd("PVP Mode", customAttributes: null);
    }

    private IEnumerator ShowInterstitial()
    {
        yield return new WaitForSeconds(0.5f);

        if (appManager == null)
        {
            appManager = FindObjectOfType<AppManager>();
        }

        appManager.ShowInterstitial();
    }

    private void CheckForGameOver()
    {
        // With only player 1 out, the round ends once player 2 has a strictly higher score, so the
        // player still in plays on until they overtake or run out. For example, player 1 is out
        // with 120 and player 2 scores from 115 to 125, which ends the round. The mirror case
        // works the same way. The shown callers only call this after at least one flag is set, so
        // the else branch covers both players being out.
        if (gameOverPlayer1 == true && gameOverPlayer2 == false)
        {
            if (scorePlayer2 > scorePlayer1 || gameOverPlayer2 == true)
            {
                FinalGameOver();
            }
        }
        else if (gameOverPlayer2 == true && gameOverPlayer1 == false)
        {
            if (scorePlayer1 > scorePlayer2 || gameOverPlayer1 == true)
            {
                FinalGameOver();
            }
        }
        else
        {
            FinalGameOver();
        }
    }

    void GameOver(bool isPlayer1)
    {
        if (isPlayer1)
        {
            gameOverPlayer1 = true;
            Debug.Log("Player1 off");
            CheckForGameOver();
        }
        else
        {
            gameOverPlayer2 = true;
            Debug.Log("Player2 off");
            CheckForGameOver();
        }
    }

    void FinalGameOver()
    {
        // The guard makes the tally, sound and ad logic run once per round, even though
        // CheckForGameOver can be reached from several paths.
        if (!finalGameOver)
        {
            finalGameOver = true;
            mainCanvasControl.gameObject.SetActive(true);
            UpdateScore();

            if (Sounds == 0)
            {
                gameOverAudio.Play();
            }
            
            mainCanvasControl.Play("GameOverBattle");


            // Unless the "adsi" flag is set, the ad counter is kept across sessions. From a stored
            // 0, the first round's end requests an interstitial, and the second requests one,
            // shows it after 0.5 s and resets the stored count to 0.
            if (ObscuredPrefs.GetBool("adsi") == false)
            {
                ads++;
                PlayerPrefs.SetInt("Ads", ads);

                if (ads >= 1)
                {
                    if (appManager == null)
                    {
                        appManager = FindObjectOfType<AppManager>();
                    }

                    appManager.RequestInterstitial();
                }
                if (ads >= 2)
                {
                    StartCoroutine(ShowInterstitial());
                    ads = 0;
                    PlayerPrefs.SetInt("Ads", ads);
                }
            }



            Fabric.Answers.Answers.LogLevelEnd("PVP Mode", customAttributes: null);
        }
    }

    IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(0.3f);

        mainMenuAnimation.gameObject.SetActive(false);
    }

    IEnumerator SpawnFirstBalls()
    {
        // Each pass releases the next ball of both players by making its body dynamic, 0.01 s
        // apart. Both spawn indices end at 26, and later releases in OnTriggerEnter2D continue
        // from there.
        int balls = 26;

        while (balls > 0)
        {
            ballsPlayer1[spawnBallCountPlayer1].GetComponent<Rigidbody2D>().isKinematic = false;
            ballsPlayer2[spawnBallCountPlayer2].GetComponent<Rigidbody2D>().isKinematic = false;
            spawnBallCountPlayer1++;
            spawnBallCountPlayer2++;
            yield return new WaitForSeconds(0.01f);
            balls--;
        }

        // The doors stay locked until all the first balls are released.
        blockDoors = false;
    }

    public void AddScore(ObscuredInt points)
    {
        scorePlayer1 = scorePlayer1 + points;
        scorePlayer1Text.text = scorePlayer1.ToString();

        // While player 2 is out, every point for player 1 can be the one that puts them ahead and
        // ends the round.
        if (gameOverPlayer2)
        {
            CheckForGameOver();
        }
        LevelCheck();
    }
    public void AddScorePlayer2(ObscuredInt points)
    {
        scorePlayer2 = scorePlayer2 + points;
        scorePlayer2Text.text = scorePlayer2.ToString();

        if (gameOverPlayer1)
        {
            CheckForGameOver();
        }
        LevelCheck();

    }

    void LevelCheck()
    {
        // One counter is shared by both players, so scoring calls from either side add up toward
        // the next level.
        ballCounterForLevel = ballCounterForLevel + 1;

        // Levels stop rising after level 31. When the counter reaches the threshold, cups speed up
        // by 0.095, and an even level also adds one colour before the increment. For example,
        // after 40 calls level 1 becomes 2 with no new colour and the threshold becomes 50. After
        // 50 more, level 2 becomes 3 and the colour range grows to 2.
        if (level <= 30 && ballCounterForLevel >= tempScoreChanger)
        {
            if (level % 2 == 0 && level <= 29 && ballCounterForLevel >= tempScoreChanger)
            {
                cupsController.ChangeSpeed(0, 1);
            }
            level += 1;
            cupsController.ChangeSpeed(0.095f, 0);
            ballCounterForLevel = 0;
            tempScoreChanger = tempScoreChanger + 10;
            levelPlayer1Text.GetComponent<Text>().text = "Level " + level;
            levelPlayer2Text.GetComponent<Text>().text = "Level " + level;
            if (Sounds == 0)
            {
                levelAudio.Play();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "BallPlayer1")
        {
            // A ball with state 0 is lost: it is counted off, dropped from the dictionary and
            // destroyed. The next queued ball is released while fewer than 50 have been spawned.
            if (ballDictionary1[collision.gameObject] == 0)
            {
                ballCountPlayer1--;
                ballDictionary1.Remove(collision.gameObject);
                Destroy(collision.gameObject);
                ballsLeftPlayer1Text.text = ballCountPlayer1.ToString();
                if (spawnBallCountPlayer1 < 50)
                {
                    ballsPlayer1[spawnBallCountPlayer1].GetComponent<Rigidbody2D>().simulated = true;
                    ballsPlayer1[spawnBallCountPlayer1].GetComponent<Rigidbody2D>().isKinematic = false;
                    spawnBallCountPlayer1++;
                }

                // This check comes before this player's own game over, so a lost ball can end the
                // round when the other player is already out.
                if (gameOverPlayer2)
                {
                    CheckForGameOver();
                }

                if (ballCountPlayer1 == 0)
                {
                    GameOver(true);
                }
            }
            else if (ballDictionary1[collision.gameObject] == 1)
            {
                // A ball with state 1 is reset to 0 and placed back at a fixed start point. Its
                // velocity is cut to unit length in the same direction, so it re-enters slowly.
                ballDictionary1[collision.gameObject] = 0;
                collision.gameObject.transform.position = new Vector3(-1.4f, 2.02f, 0);
                collision.GetComponent<Rigidbody2D>().velocity = collision.GetComponent<Rigidbody2D>().velocity.normalized;
            }
        }
        if (collision.tag == "BallPlayer2")
        {
            if (ballDictionary2[collision.gameObject] == 0)
            {
                ballCountPlayer2--;
                ballDictionary2.Remove(collision.gameObject);
                Destroy(collision.gameObject);
                ballsLeftPlayer2Text.text = ballCountPlayer2.ToString();
                if (spawnBallCountPlayer2 < 50)
                {
                    ballsPlayer2[spawnBallCountPlayer2].GetComponent<Rigidbody2D>().simulated = true;
                    ballsPlayer2[spawnBallCountPlayer2].GetComponent<Rigidbody2D>().isKinematic = false;
                    spawnBallCountPlayer2++;
                }

                if (gameOverPlayer1)
                {
                    CheckForGameOver();
                }

                if (ballCountPlayer2 == 0)
                {
                    GameOver(false);
                }
            }
            else if (ballDictionary2[collision.gameObject] == 1)
            {
                ballDictionary2[collision.gameObject] = 0;
                collision.gameObject.transform.position = new Vector3(1.4f, -2.02f, 0);
                collision.GetComponent<Rigidbody2D>().velocity = collision.GetComponent<Rigidbody2D>().velocity.normalized;
            }
        }
    }

}
