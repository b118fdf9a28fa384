/*
 * Runs the classic single-player round: it releases balls from a fixed pool, tracks how many the
 * player has left, and turns ball arrivals into score, level and multiplier changes. These changes
 * drive the cups' speed and colour range through CupsController. OnTriggerEnter2D is the hub: it
 * reads and advances each ball's state in ballDictionary and releases a replacement for each lost
 * ball. When the count reaches zero it either offers a rewarded video for more balls, at most
 * three times a round, or ends the game. Best scores are saved with ObscuredPrefs and reported to
 * the leaderboard, while sound, pause, restart and ad pacing share the Sounds, blocker and
 * Time.timeScale state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ClassicGameController : MonoBehaviour
{

    /// <summary>
    /// Running total shown in scoreText and compared with the stored bests in UpdateScore.
    /// </summary>
    private ObscuredInt score = 0;
    private ObscuredInt level = 1;
    public GameObject[] balls;
    public GameObject extraballs40;
    public GameObject extraballs60;
    public GameObject extraballs80;
    /// <summary>
    /// Balls the player still has; Start sets it to 100, a rewarded video sets it to 40, 60 or 80,
    /// and reaching 0 ends the round or offers a video.
    /// </summary>
    public int ballCount = 0;
    /// <summary>
    /// Per-ball state read in OnTriggerEnter2D: an entry at 0 counts as a lost ball and becomes 3,
    /// 1 becomes 2, 2 sends the ball back to the top as 0, and 3 destroys it.
    /// </summary>
    public Dictionary<GameObject, int> ballDictionary = new Dictionary<GameObject, int>();
    public Text scoreText;
    public Text ballsLeftText;
    /// <summary>
    /// Starts at X1 and rises by one for every 20 uninterrupted CheckForScoreMultiplier calls.
    /// </summary>
    public ObscuredInt scoreMultiplier = 1;
    public Text multiplierText;
    public Text levelText;
    public Text bestScoreText;
    public Text bestLevelText;
    public Animation textAnimation;
    public Animation mainMenuAnimation;
    public Animation mainCanvasControl;
    public Animator doorAnimator;
    public CupsController cupsController;

    /// <summary>
    /// Index of the next pooled ball to release: SpawnFirstBalls releases the first 40, then each
    /// lost ball releases one more below 280, and later rewarded videos jump it to 180 or 240.
    /// </summary>
    private int spawnBallCount = 0;
    /// <summary>
    /// Counts AddScore calls since the last level-up; tempScoreChanger is the threshold, starting
    /// at 20 and growing by 5 per level.
    /// </summary>
    private ObscuredInt ballCounterForLevel = 0;
    private ObscuredInt tempScoreChanger = 20;
    /// <summary>
    /// Set when a ball is lost so the next CheckForScoreMultiplier call resets the streak instead
    /// of counting it.
    /// </summary>
    private bool stopScoreMultiplier = false;
    private float fillrate = 0;
    private ObscuredInt ballCounter = 0;
    public Image multiplierFillImage;

    private bool isStarted = false;
    private bool gameOver = false;
    /// <summary>
    /// Rewarded videos offered this round, 0 to 3; static, so Start resets it because it outlives a
    /// scene reload.
    /// </summary>
    public static int videoViewLimit = 0;
    public Image countdown0;
    private bool startCountDown = false;
    /// <summary>
    /// Countdown bar value, drained from 1 to 0 in Update while startCountDown is set.
    /// </summary>
    private float fill = 1;
    /// <summary>
    /// Keeps the doors shut until the first 40 balls are out and again once the balls run out.
    /// </summary>
    private bool blockDoors = true;

    public AudioSource levelAudio;
    public AudioSource muiltiplierAudio;
    public AudioSource multiplierEndAudio;
    public AudioSource gameOverAudio;
    /// <summary>
    /// 0 means sound on and 1 means off, mirroring the "SoundSettings" pref.
    /// </summary>
    public int Sounds;

    public Sprite soundOn;
    public Sprite soundOff;
    public Button[] soundButton;
    public Text soundButtonText;

    public Text go_score;
    public Text go_level;
    public Text go_b_score;
    public Text go_b_level;

    /// <summary>
    /// Game overs since the last interstitial, persisted under "Ads".
    /// </summary>
    int ads;
    public GameObject loadingScreen;
    public Animation shareIconAnim;
    public GameObject pauseMenu;
    /// <summary>
    /// Once a restart is confirmed, Pause can no longer resume the game.
    /// </summary>
    bool isRestarting = false;
    public Animation fader1;

    /// <summary>
    /// Shared guard that stops repeated taps from opening a second restart dialog and makes Escape
    /// alternate between backgrounding and clearing.
    /// </summary>
    bool blocker = false;
    AppManager appManager;
    public Text rewardedVideoButton;
    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {

        foreach (GameObject ball in balls)
        {
            ballDictionary.Add(ball, 0);
        }

        // Overrides any inspector value, so every round starts with 100 balls.
        ballCount = 100;
        // GetInt returns 0 for a missing key, so sound is on the first time the game runs.
        Sounds = PlayerPrefs.GetInt("SoundSettings");
        if(Sounds == 0)
        {
            soundButton[0].image.sprite = soundOn;
            soundButton[1].image.sprite = soundOn;
            soundButtonText.text = "Sound\nON";
            
        }

        else
        {
            soundButton[0].image.sprite = soundOff;
            soundButton[1].image.sprite = soundOff;
            soundButtonText.text = "Sound\nOFF";
        }
        bestScoreText.text = ObscuredPrefs.GetInt("100BallzOfflineBestScore").ToString();
        bestLevelText.text = "Level " + ObscuredPrefs.GetInt("100BallzOfflineBestLevel");
        ads = PlayerPrefs.GetInt("Ads");
        StartCoroutine(StartWait());
        if (appManager == null)
        {
            appManager = FindObjectOfType<AppManager>();
        }
        videoViewLimit = 0;
    }

    IEnumerator StartWait()
    {

        yield return new WaitForSeconds(0.5f);
        AppManager.CheckForRateMyApp();
   
    }

    public void Loading()
    {
        mainCanvasControl.gameObject.SetActive(true);
        loadingScreen.SetActive(true);
    }

    public void Pause()
    {
        // Time.timeScale 1 means the game is running, so this pauses; otherwise it resumes, unless
        // a restart is under way.
        if(Time.timeScale == 1)
        {
            doorAnimator.SetBool("Pressed", false);
            pauseMenu.SetActive(true);
            mainCanvasControl.gameObject.SetActive(true);
            // A time scale of 0 freezes physics and scaled-time waits until the game is resumed.
            Time.timeScale = 0;
            if (appManager == null)
            {
                appManager = FindObjectOfType<AppManager>();
            }
            appManager.Showit();
        }
        else if (!isRestarting)
        {
            pauseMenu.SetActive(false);
            mainCanvasControl.gameObject.SetActive(false);
            Time.timeScale = 1;
        }
        if(Sounds == 0 )
            gameObject.GetComponent<MainMenuScript>().click.Play();
    }

    public void RestartFromPause()
    {
        // Only the "No" path clears blocker; after "Restart" it stays set because the scene is
        // reloaded.
        if (!blocker)
        {
            blocker = true;
            if (Sounds == 0)
                gameObject.GetComponent<MainMenuScript>().click.Play();
            MobileNative.Alert("Are you sure?", "Your progress will be lost!", "Restart", delegate ()
            {
                isRestarting = true;
                // The time scale is restored first because WaitForSeconds in RestartCo uses scaled
                // time and would never elapse while paused.
                Time.timeScale = 1;
                StartCoroutine(RestartCo());
                Fabric.Answers.Answers.LogContentView("Restart", "Buttons", "buttonRestart");
            }, "No", delegate ()
            {
                blocker = false;
            });
        }
    }
    IEnumerator RestartCo()
    {
        fader1.Play();
        // Polls every 0.1 seconds so the scene reloads only after the fade has finished.
        while(fader1.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }
        SceneManager.LoadScene(1);
    }

    public void SoundButton()
    {
        // Turning sound off stops and disables the Music source; turning it on re-enables that
        // source and plays a click, so a click is heard only when switching on.
        if (Sounds == 0)
        {
            soundButton[0].image.sprite = soundOff;
            soundButton[1].image.sprite = soundOff;
            soundButtonText.text = "Sound\nOFF";
            Sounds = 1;
            PlayerPrefs.SetInt("SoundSettings", 1);
            Music.audio.Stop();
            Music.audio.enabled = false;
        }
        else
        {
            soundButton[0].image.sprite = soundOn;
            soundButton[1].image.sprite = soundOn;
            soundButtonText.text = "Sound\nON";
            Sounds = 0;
            PlayerPrefs.SetInt("SoundSettings", 0);
            Music.audio.enabled = true;
            gameObject.GetComponent<MainMenuScript>().click.Play();
        }
    }

    void Update()
    {
        if(startCountDown)
        {
            // Dividing by 5 drains the bar in five seconds, about 0.0033 per frame at 60 fps.
            fill -= Time.deltaTime / 5;
            // If the countdown runs out without a choice, the game ends through the same path as
            // SkipVideo.
            if(fill <= 0)
            {
                startCountDown = false;
                GameOver(true);
                Fabric.Answers.Answers.LogCustom("Skip Rewarded Video");
            }
            countdown0.fillAmount = fill;
        }

        // Escape is handled only before the start or after game over: the first press sends the
        // Android activity to the background via moveTaskToBack and sets blocker, and the next
        // press only clears it.
        if((Input.GetKeyDown(KeyCode.Escape) && !blocker && !isStarted) || (Input.GetKeyDown(KeyCode.Escape) && !blocker && gameOver))
        {
            blocker = true;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call<bool>("moveTaskToBack", true);
        }
        else if((Input.GetKeyDown(KeyCode.Escape) && blocker && !isStarted) || (Input.GetKeyDown(KeyCode.Escape) && blocker && gameOver))
        {
            blocker = false;
        }
    }

    public void OpenDoor()
    {
        // The door responds only during an unpaused round and only after the opening balls are
        // out.
        if (isStarted && !gameOver && !blockDoors && Time.timeScale == 1)
        {
            doorAnimator.SetBool("Pressed", true);
        }
        
    }

    public void CloseDoor()
    {
        if (isStarted && !gameOver && !blockDoors && Time.timeScale == 1)
        {
            doorAnimator.SetBool("Pressed", false);
        }
    }

    public void SkipVideo()
    {
        // Skipping is allowed only once fill drops below 0.8, which is after at least one second
        // (0.2 × 5) of countdown.
        if(fill < 0.8f && startCountDown)
        {
            startCountDown = false;
            GameOver(true);
            Fabric.Answers.Answers.LogCustom("Skip Rewarded Video");
        }
    }


    public void StartTheGame()
    {
        if(!isStarted)
        {
            StartCoroutine(SpawnFirstBalls());
            textAnimation.Play();
            mainMenuAnimation.Play();
            // Cup speed starts at 0, so this sets it to 1.5 without widening the colour range.
            cupsController.ChangeSpeed(1.5f, 0);
            isStarted = true;
            blocker = false;
            StartCoroutine(StartAnim());
            Fabric.Answers.Answers.LogLevelStart("Classic Mode");
            if (Sounds == 0)
                gameObject.GetComponent<MainMenuScript>().click.Play();
            mainCanvasControl.gameObject.SetActive(false);
        }
    }

    void UpdateScore()
    {
        // A new best is saved and plays the share icon animation. It also replaces every scheduled
        // notification with three new reminders: one in 6 to 12 hours (the integer Random.Range
        // excludes 13), one in four days and one in two days.
        if (score > ObscuredPrefs.GetInt("100BallzOfflineBestScore"))
        {
            ObscuredPrefs.SetInt("100BallzOfflineBestScore", score);
            shareIconAnim.Play();
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
            Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(System.TimeSpan.FromHours(Random.Range(6, 13)), "Can you beat your score?",
            "Your best: " + ObscuredPrefs.GetInt("100BallzOfflineBestScore") + ". Play now!", new Color(0, 0.6f, 0), Assets.SimpleAndroidNotifications.NotificationIcon.Event);
            Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(4), "It's been a while.",
            "Take a break, play 100 Balls.", new Color(1, 0.25f, 0.25f), Assets.SimpleAndroidNotifications.NotificationIcon.Bell);
            Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(2), "Today is your day!",
            "Have it by the balls. Play 100 Balls.", new Color(0, 0.6f, 1), Assets.SimpleAndroidNotifications.NotificationIcon.Bell);
        }

        if (level > ObscuredPrefs.GetInt("100BallzOfflineBestLevel"))
        {
            ObscuredPrefs.SetInt("100BallzOfflineBestLevel", level);
        }

        // A separate season best is kept and is the value reported to the leaderboard, not the
        // all-time best.
        if (score > ObscuredPrefs.GetInt("100BallsSezona1"))
        {
            ObscuredPrefs.SetInt("100BallsSezona1", score);
            
        }
        
        // The score is reported only when the player is signed in; the callback just logs the
        // outcome.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(ObscuredPrefs.GetInt("100BallsSezona1"), "game100ballsbestscore", (bool success) => {
                // handle success or failure
                if (success)
                {
                    Debug.Log("Score reported with: " + ObscuredPrefs.GetInt("100BallsSezona1") + "!") ;
                }

                else
                {
                    Debug.Log("Score failed to report!");
                }
            });
        }
        else
            Debug.Log("Player NOT signed IN to report!");
    }

    IEnumerator ShowInterstitial()
    {
        yield return new WaitForSeconds(0.5f);
        if (appManager == null)
        {
            appManager = FindObjectOfType<AppManager>();
        }
        appManager.ShowInterstitial();
    }

    public void GameOver(bool withAd)
    {
        mainCanvasControl.gameObject.SetActive(true);
        gameOver = true;
        UpdateScore();
        go_score.text = score.ToString();
        go_level.text = "Level " + level;
        go_b_score.text = ObscuredPrefs.GetInt("100BallzOfflineBestScore").ToString();
        go_b_level.text = "Level " + ObscuredPrefs.GetInt("100BallzOfflineBestLevel");
        // withAd is true when the player declined or let a rewarded offer expire;
        // ShowRewardedVideoUI already played the game-over sound, so it is skipped here.
        if (!withAd)
        {
            if(Sounds == 0)
                gameOverAudio.Play();
        }
        if(withAd)
        {
            mainCanvasControl.Play("CancelRewarded");
        }
        else
            mainCanvasControl.Play("GameOver");
        Fabric.Answers.Answers.LogLevelEnd("Classic Mode");
        // Unless the "adsi" flag is set, each game over adds one to the counter. At 1 an
        // interstitial is requested, and at 2 it is shown and the counter reset, so one is shown
        // every second game over.
        if (!ObscuredPrefs.GetBool("adsi"))
        {
            ads += 1;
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
        if (appManager == null)
        {
            appManager = FindObjectOfType<AppManager>();
        }
        // Video ads are requested on every game over, whatever the interstitial pacing.
        appManager.RequestVideoAds();
    }

    IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(0.3f);
        mainMenuAnimation.gameObject.SetActive(false);
    }

    IEnumerator SpawnFirstBalls()
    {
        // Releases 40 balls 0.01 seconds apart by making them non-kinematic, then opens the doors.
        int i = 40;

        while (i > 0)
        {

            balls[spawnBallCount].GetComponent<Rigidbody2D>().isKinematic = false;
            spawnBallCount += 1;
            yield return new WaitForSeconds(0.01f);
            i -= 1;
        }

        blockDoors = false;
    }

    public void AddScore(ObscuredInt points)
    {
        // Every AddScore call also counts toward the next level.
        score += points;
        scoreText.text = score.ToString();
        LevelCheck();
    }

    void LevelCheck()
    {
        ballCounterForLevel += 1;
        // For example, level 1 needs 20 calls and level 2 needs 25; nothing happens once level is
        // past 30, so 31 is the highest level.
        if(level <= 30 && ballCounterForLevel >= tempScoreChanger)
        {
            // On even levels from 2 to 28 the colour range widens by one before the level rises,
            // 14 times in all.
            if (level % 2 == 0 && level <= 29 && ballCounterForLevel >= tempScoreChanger)
            {
                cupsController.ChangeSpeed(0, 1);
            }
            level += 1;
            // Each level adds 0.095 to the cup speed, reaching 1.5 + 30 × 0.095 = 4.35 at level
            // 31.
            cupsController.ChangeSpeed(0.095f, 0);
            ballCounterForLevel = 0;
            tempScoreChanger += 5;
            levelText.GetComponent<Text>().text = "Level " + level;
            if (Sounds == 0)
                levelAudio.Play();
        }
    }

    public void CheckForScoreMultiplier()
    {
        if (!stopScoreMultiplier)
        {
            ballCounter += 1;
            // On the 20th call the multiplier rises and the bar empties; before that each call
            // adds 0.05, reaching 0.95 on the 19th.
            if (ballCounter >= 20)
            {
                scoreMultiplier += 1;
                ballCounter = 0;
                fillrate = 0;
                multiplierFillImage.fillAmount = 0;
                multiplierText.text = "X" + scoreMultiplier;
                if (Sounds == 0)
                {
                    // The pitch climbs 0.015 per step while at or below 1.2, and ending a streak
                    // of X2 or more sets it back to 0.985.
                    if (muiltiplierAudio.pitch <= 1.2)
                    {
                        muiltiplierAudio.pitch += 0.015f;
                    }
                    muiltiplierAudio.Play();
                }
                    
            }
            else
            {
                fillrate += 0.05f;
                multiplierFillImage.fillAmount = fillrate;
            }
        }
        else if (stopScoreMultiplier)
        {
            // A lost ball sets stopScoreMultiplier and then calls this, so the streak drops back
            // to X1; the end sound plays only if it had reached X2.
            if (scoreMultiplier >= 2 && Sounds == 0)
            {
                multiplierEndAudio.Play();
                muiltiplierAudio.pitch = 0.985f;
            }
                
            scoreMultiplier = 1;
            stopScoreMultiplier = false;
            ballCounter = 0;
            fillrate = 0;
            multiplierFillImage.fillAmount = 0;
            multiplierText.text = "X" + scoreMultiplier;
        }
    }

    public void ShowRewardedVideoUI()
    {
        mainCanvasControl.gameObject.SetActive(true);
        mainCanvasControl.Play("RewardedVideo");
        // Starts the five-second countdown that Update drains.
        startCountDown = true;
        if (Sounds == 0)
            gameOverAudio.Play();
    }

    public void RewardedVideoCompleted()
    {
        // videoViewLimit was raised when the offer was shown, so the 1st, 2nd and 3rd videos give
        // 40, 60 and 80 balls, each activating its own reserve group. The 2nd and 3rd move
        // spawnBallCount to 180 and 240, the 3rd also changes the music, and fill is reset for the
        // next offer.
        switch(videoViewLimit)
        {
            case 1: mainCanvasControl.Play("RewardedComplete"); extraballs40.SetActive(true); ballCount = 40; fill = 1; ballsLeftText.text = ballCount.ToString(); blockDoors = false; break;
            case 2: mainCanvasControl.Play("RewardedComplete"); extraballs60.SetActive(true); ballCount = 60; spawnBallCount = 180; fill = 1; ballsLeftText.text = ballCount.ToString(); blockDoors = false; break;
            case 3: mainCanvasControl.Play("RewardedComplete"); extraballs80.SetActive(true); ballCount = 80; spawnBallCount = 240; ballsLeftText.text = ballCount.ToString(); fill = 1; blockDoors = false; FindObjectOfType<Music>().ChangeMusic();break;
        }
    }

    public void PlayRewardedVideo()
    {
        if(!gameOver)
        {
            // Stopping the countdown keeps it from ending the game while the video plays.
            startCountDown = false;
            doorAnimator.SetBool("Pressed", false);
            if (appManager == null)
            {
                appManager = FindObjectOfType<AppManager>();
            }
            appManager.ShowVideo();
            Fabric.Answers.Answers.LogCustom("Play Rewarded Video");
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The indexer throws if a Ball-tagged object that reaches this trigger is not a key in
        // ballDictionary.
        if (collision.tag == "Ball")
        {

            // A ball at state 0 is lost: it is marked 3, one ball is taken from the count, the
            // multiplier streak ends and the next pooled ball is released.
            if (ballDictionary[collision.gameObject] == 0)
            {
                ballDictionary[collision.gameObject] = 3;
                ballCount -= 1;
                stopScoreMultiplier = true;
                CheckForScoreMultiplier();
                ballsLeftText.text = ballCount.ToString();
                // The pool index stops at 280, and the indexing assumes balls holds at least that
                // many entries.
                if (spawnBallCount < 280)
                {
                    balls[spawnBallCount].GetComponent<Rigidbody2D>().simulated = true;
                    balls[spawnBallCount].GetComponent<Rigidbody2D>().isKinematic = false;
                    spawnBallCount += 1;
                }

                if (ballCount == 0)
                {
                    if (appManager == null)
                    {
                        appManager = FindObjectOfType<AppManager>();
                    }
                    mainCanvasControl.gameObject.SetActive(true);
                    // A video is offered only when an ad is loaded and fewer than three have been
                    // offered; otherwise the game ends. The doors are blocked either way.
                    if (appManager.rewardedVideoAd != null && videoViewLimit < 3)
                    {
                        blockDoors = true;
                        videoViewLimit += 1;
                        switch (videoViewLimit)
                        {
                            case 1: rewardedVideoButton.text = "GET 40 BALLS"; break;
                            case 2: rewardedVideoButton.text = "GET 60 BALLS"; break;
                            case 3: rewardedVideoButton.text = "GET 80 BALLS"; break;
                        }
                        // The best scores are saved before the offer, so they stand even if the
                        // player goes on.
                        UpdateScore();
                        ShowRewardedVideoUI();
                    }
                    else
                    {
                        blockDoors = true;
                        GameOver(false);
                    }
                }
            }
            else if (ballDictionary[collision.gameObject] == 2)
            {
                ballDictionary[collision.gameObject] = 0;
                // A ball at state 2 goes back to (0, 5.2) with its speed cut to 1 in the same
                // direction, and is counted as in play again.
                collision.gameObject.transform.position = new Vector3(0, 5.2f, 0);
                collision.GetComponent<Rigidbody2D>().velocity = collision.GetComponent<Rigidbody2D>().velocity.normalized;
            }
            else if (ballDictionary[collision.gameObject] == 1)
            {
                ballDictionary[collision.gameObject] = 2;
            }
            else if (ballDictionary[collision.gameObject] == 3)
            {
                // On a lost ball's next entry it is removed from the dictionary and destroyed.
                ballDictionary.Remove(collision.gameObject);
                Destroy(collision.gameObject);
            }
        }
    }
}
