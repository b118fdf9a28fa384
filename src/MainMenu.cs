/*
 * Runs the main menu scene. On load it reads saved progress, settings and counters from
 * PlayerPrefs, shows a how-to-play overlay on the first run, drops a burst of balls, and on every
 * third visit requests and shows an interstitial. Each frame Update refreshes the sign-in buttons,
 * the free-coins buttons, the audio toggles and the shop labels, then DetectClick raycasts under
 * the pointer to handle rewarded videos, overlay closes and tiered purchases. The button handlers
 * and the fade coroutines share the block flag, which is raised during fades and overlays so that
 * taps in the meantime are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// money holds the stored coin count and colorSpawn the number of unlocked ball colours, from 1 up
/// to 7. Start reads both from PlayerPrefs, and each change to either is saved straight away.
/// </summary>
public class MainMenu : MonoBehaviour 
{
    //how to play
    public int onlyOncePerInstall;

    //denarcki
    public int money;

    //za shop sistem
    public int colorSpawn;

    //za highscore notri v igri
    public int bestScoreNormal;
    /// <summary>
    /// Best scores and levels for each mode are read once in Start and are not refreshed
    /// afterwards.
    /// </summary>
    public int bestScoreFast;
    public int bestScoreSlow;
    public int bestLevelNormal;
    public int bestLevelFast;
    public int bestLevelSlow;
    /// <summary>
    /// Each label object must carry a TextMesh, because Start writes its text directly.
    /// </summary>
    public GameObject bestScoreNormalText;
    public GameObject bestScoreFastText;
    public GameObject bestScoreSlowText;
    public GameObject bestLevelNormalText;
    public GameObject bestLevelFastText;
    public GameObject bestLevelSlowText;

	//za SFX
	public int sfx;
    /// <summary>
    /// For both music and sfx, 1 means on and 0 means off. Update applies music to the menu track's
    /// volume every frame, and every click or purchase sound first checks sfx == 1.
    /// </summary>
    public int music;
	/// <summary>
	/// SpawnBalls draws prefabs by index from 0 to colorSpawn - 1, so this array needs at least as
	/// many entries as the highest colorSpawn value. Each tier bought adds the next index to the
	/// draw.
	/// </summary>
	public GameObject[] balls;
    /// <summary>
    /// This full-screen overlay is animated by every fade coroutine, and Start plays FadeOutALL on
    /// it to reveal the menu.
    /// </summary>
    public GameObject blackFader;
    /// <summary>
    /// dragSpeed, outerTop and outerBottom are read only by CameraDrag, which scales the vertical
    /// drag and limits how far the object moves.
    /// </summary>
    public float dragSpeed = 0.1f;
    public float outerTop = 0.2f;
    public float outerBottom = -9.5f;

    //enableat gui, ko je ad nared in lockat gumb play
	public GameObject freeCoinsGUI;  // main menu
	/// <summary>
	/// This shop button is shown or hidden together with freeCoinsGUI, depending on whether
	/// Advertisement.isReady reports a video as ready.
	/// </summary>
	public GameObject freeCoinsShopGUI;  // shop menu
	public GameObject moneyText;
	public GameObject fader;
	/// <summary>
	/// This popup appears after a rewarded video completes, and Close fades it out and deactivates
	/// it.
	/// </summary>
	public GameObject videoFinished;
	public GameObject gameModeGUI;
	public bool cameraDragging = true;

	//SFX
	public AudioClip cash;
	/// <summary>
	/// These clips all play through the one AudioSource on this object, so starting a new sound
	/// replaces whatever was playing.
	/// </summary>
	public AudioClip error;
	public AudioClip click;
	public AudioClip video;

    //Chartboost za prikazanje chartboosta
    private int chartboostShow;

    //shop
    public GameObject greenM; //stevilka na shop button
    /// <summary>
    /// Each tier has a pair of objects. Once the previous tier is bought, Shop hides the L object
    /// and shows the M object; once this tier is bought, the M text is changed to "Purchased".
    /// </summary>
    public GameObject blueL; //buy gumb
    public GameObject blueM; //stevilka na shop button
    public GameObject orangeL; //buy gumb
    public GameObject orangeM; //stevilka na shop button
    public GameObject pinkL; //buy gumb
    public GameObject pinkM; //stevilka na shop button
    public GameObject purpleL; //buy gumb
    public GameObject purpleM; //stevilka na shop button
    public GameObject redL; //buy gumb
    public GameObject redM; //stevilka na shop button


    //google play
    public GameObject googlePlayHolder;
    //integer za to, da se avtomatično loginne v igri, ki prav tako sprašuje k se aplikaja zapre
    private int googleAutoLogin;
    //how to play
    public GameObject howToPlay;
    //MoreApps
    public GameObject moreApps;
	//Analitika
	public GoogleAnalyticsV3 analitika;

	//GooglePlay gumbi
	public GameObject googleLoggedIn;
	public GameObject googleNotLoggedIn;

	//AdMob
	private GameObject admob;

	//ostalo
	public bool block;
	/// <summary>
	/// blockPlay is true while the mode picker is open, and PlayButton flips it on each tap.
	/// </summary>
	public bool blockPlay;
	/// <summary>
	/// blockSome guards only the Close and HowToClose taps. Their coroutines set it for the length
	/// of the fade, so the same close cannot be started twice.
	/// </summary>
	public bool blockSome; //AKo hoce v how to play dat close blockirat da ne prilozhi Close v meter

	//gumbi za glasbo in SFX
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject sfxOn;
	public GameObject sfxOff;
	public GameObject musicGameObject;

	//unity ads
	private bool adsShowing;
	/// <summary>
	/// This is the pointer position at the moment of the press, and CameraDrag measures each later
	/// frame's offset from it.
	/// </summary>
	private Vector3 dragOrigin;
	/// <summary>
	/// Start passes this id to Advertisement.Initialize.
	/// </summary>
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Awake runs before Start. That lets the visit counter be increased and saved here before
	/// Start decides whether to show the interstitial.
	/// </summary>
	void Awake ()
	{
		//find Analytics object
		analitika = GameObject.Find ("GAv3").GetComponent<GoogleAnalyticsV3> ();

		//Admob
		admob = GameObject.Find ("AdMob");

		//Music
		musicGameObject = GameObject.Find ("MUSIC");

		//Google Play
		googlePlayHolder = GameObject.Find ("GooglePlayHolder");
		
		//shows interstitial every 3rd time main menu is shown
		chartboostShow = PlayerPrefs.GetInt ("ShowChartboostMainMenu");

        //how to play
        onlyOncePerInstall = PlayerPrefs.GetInt("HowToPlayOnlyOnce");
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first install the overlay and
        // the fader appear and block is raised. It stays raised until CloseHowToPlay, which saves
        // 1 so the overlay does not come back.
        if (onlyOncePerInstall == 0)
        {
            howToPlay.SetActive(true);
            fader.SetActive(true);
            block = true;
            blockSome = false;
        }

		//fading
		blackFader.SetActive (true);

		//Chartboost prikaz 3. krat
		chartboostShow += 1;
		// Example: a stored 2 becomes 3 here and is saved, and Start then shows the ad and saves
		// 0.
		PlayerPrefs.SetInt ("ShowChartboostMainMenu", chartboostShow);
	}

	//za update, da se vse nalozi pred tem, ki jo pokae
	void Start () 
	{
		// The test is >= rather than ==, so a count already above 3 still triggers. Resetting to 0
		// here, with Awake adding 1 per load, gives one ad every third menu load.
		if (chartboostShow >= 3) {
			StartCoroutine (ShowAd ());
			chartboostShow = 0;
			PlayerPrefs.SetInt ("ShowChartboostMainMenu", chartboostShow);
		}	

        //Google Auto Login
        googleAutoLogin = PlayerPrefs.GetInt("GoogleAuto");
        // GoogleAuto is set to 1 only by LeaderboardClick, so automatic sign-in begins after the
        // leaderboard has been opened once.
        if (googleAutoLogin == 1) {
		    googlePlayHolder.GetComponent<GooglePlayHolder> ().LogInGoogle ();
		}

		//block screen below
		blackFader.GetComponent<Animation> ().Play ("FadeOutALL");
		
		//blockira da se ne bi pritisnil play pol ko je ze izbrana volbe za play
		blockPlay = false;

		//unity ads
		Advertisement.Initialize (gameId, false);

		//denarcki
		money = PlayerPrefs.GetInt ("BallsMoney");
	
		//shop stevilke
		colorSpawn = PlayerPrefs.GetInt ("Cups");

		//zacne spawnat zogice
		StartCoroutine (SpawnBalls (0));

		//za notranje highscore stevilke
		bestScoreNormal = PlayerPrefs.GetInt ("NormalModeBScore");
		bestScoreFast = PlayerPrefs.GetInt ("FastModeBScore");
		bestScoreSlow = PlayerPrefs.GetInt ("SlowModeBScore");

		bestLevelNormal = PlayerPrefs.GetInt ("NormalModeBLevel");
		bestLevelFast = PlayerPrefs.GetInt ("FastModeBLevel");
		bestLevelSlow = PlayerPrefs.GetInt ("SlowModeBLevel");
         
		// Scores are shown as a quarter of the stored value using integer division, so a stored 37
		// displays as 9.
		bestScoreNormalText.GetComponent<TextMesh> ().text = "" + (bestScoreNormal / 4);
		bestScoreFastText.GetComponent<TextMesh> ().text = "" + (bestScoreFast / 4);
		bestScoreSlowText.GetComponent<TextMesh> ().text = "" + (bestScoreSlow / 4);

		bestLevelNormalText.GetComponent<TextMesh> ().text = "Level " + bestLevelNormal;
		bestLevelFastText.GetComponent<TextMesh> ().text = "Level " + bestLevelFast;
		bestLevelSlowText.GetComponent<TextMesh> ().text = "Level " + bestLevelSlow;


        //SFX
        sfx = PlayerPrefs.GetInt("SFXControl");
        music = PlayerPrefs.GetInt("MusicControl");
    }

	/// <summary>
	/// This coroutine spawns 20 balls, one every 0.1 seconds, over about 2 seconds. Each ball's
	/// colour is drawn from the tiers unlocked so far.
	/// </summary>
	IEnumerator SpawnBalls (int random)
	{
		int count = 0;

		while (count < 20) 
		{
			// The integer overload of Random.Range excludes its upper bound. With colorSpawn 3 the
			// index is 0, 1 or 2; with colorSpawn 1 it is always 0.
			int stevilka = UnityEngine.Random.Range(0, colorSpawn); 
			// Balls appear at a random x between -1.84 and 1.84, at height 5.5 and z 0.
			Instantiate(balls[stevilka], new Vector3(UnityEngine.Random.Range(-1.84f,1.84f),5.5f,0), Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
			count++;
		}
	}

    /// <summary>
    /// The interstitial is requested first, and it is shown one second later so it has time to
    /// load.
    /// </summary>
    IEnumerator ShowAd()
    {
        admob.GetComponent<AdMobController>().RequestInterstitial();
        yield return new WaitForSeconds(1);
        admob.GetComponent<AdMobController>().ShowInterstitial();
    }

	//google play - je avtomatsko aktiven, ce je uporabnik ze prijavljen na google storitve
	// ce ni pa da prikazemo gumb za avtenticiranje
	void CheckIfLoggedInGoogle()
	{
		// Exactly one of the two sign-in buttons is active at a time, and Update repeats this
		// check every frame.
		if (googlePlayHolder.GetComponent<GooglePlayHolder>().logedIn==true) //logedIn
		{
			googleLoggedIn.SetActive(true);
			googleNotLoggedIn.SetActive(false);
		}
		else if (googlePlayHolder.GetComponent<GooglePlayHolder>().logedIn == false)
		{
			googleLoggedIn.SetActive(false);
			googleNotLoggedIn.SetActive(true);
		}
	}

	//Google Play LogedIn
	public void GoogleLogInClick()
	{
		if (block == false)
		{
			googlePlayHolder.GetComponent<GooglePlayHolder>().LogInGoogle ();
			//sfx
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
			//analytics
			analitika.LogScreen ("LogIn v google play");
		}
    }

	//Google Play Leaderboard
	public void LeaderboardClick()
	{
		if (block == false)
		{
			googlePlayHolder.GetComponent<GooglePlayHolder> ().Leaderboard ();
			// Opening the leaderboard saves GoogleAuto = 1, which makes later menu loads sign in
			// on their own in Start.
			PlayerPrefs.SetInt ("GoogleAuto", 1);
			//sfx
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
			//analytics
			analitika.LogScreen ("Leaderboard");
		}
	}

    //when click => google play link to my another app
    public void Ballz2()
    {
        if (block == false)
        {
            Application.OpenURL("market://details?id=com.gallaro.game100ballz2");
            //analytics
            analitika.LogScreen("100 Ballz 2");
        }
    }

	/// <summary>
	/// Update runs every frame. It mirrors the current state into the UI, then handles taps and
	/// refreshes the shop.
	/// </summary>
	void Update ()
	{
		//check if user is logged in with google play
		CheckIfLoggedInGoogle ();

		//unity ads
		if (Advertisement.isReady ()) 
		{
			// Both free-coin buttons stay visible only while a video is ready, so tapping one
			// should normally find an ad available.
			freeCoinsGUI.SetActive (true);
			freeCoinsShopGUI.SetActive(true);
		} 
		else 
		{
			freeCoinsGUI.SetActive (false);
			freeCoinsShopGUI.SetActive(false);
		}

        //sfx
        if (sfx == 0)
        {
            sfxOn.SetActive(false);
            sfxOff.SetActive(true);
        }
        else
        {
            sfxOn.SetActive(true);
            sfxOff.SetActive(false);
        }

        //music
        if (music == 0)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
            // A music value of 0 silences the track without stopping it, and 1 restores volume
            // 0.75.
            musicGameObject.GetComponent<AudioSource>().volume = 0f;
        }
        else
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
            musicGameObject.GetComponent<AudioSource>().volume = 0.75f;
        }

        //Update funk
        DetectClick();
		Shop ();
	}

	void DetectClick ()
	{
		//raycast
		Vector3 mouseposition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
		// A raycast with a zero direction only tests for a collider under the pointer's world
		// position. The tag of that collider decides which action below runs.
		var hitt = Physics2D.Raycast(mouseposition, Vector2.zero);
        
		if(hitt)
		{
			if (hitt.collider != null)
			{	
				// Input.GetButtonUp fires on the frame the button is released. The adsShowing and
				// block checks stop a second video from starting while one is running or an
				// overlay is open.
				if (Input.GetButtonUp("Fire1") && hitt.transform.tag == "FreeCoinsShop" && adsShowing == false && block == false)
				{
					// The flag is set before Show and cleared only inside the result callback, so
					// further taps do nothing until the video reports back.
					adsShowing = true;
					Debug.Log("Clicked");
					Advertisement.Show("rewardedVideoZone", new ShowOptions {
						pause = true,
						resultCallback = result => {
							adsShowing = false;
							// Only a finished video gives the reward; a skipped or failed one just
							// clears adsShowing.
							if (result == ShowResult.Finished)
							{
								fader.SetActive(true);
								block = true;
								videoFinished.SetActive (true);
								// 200 stored coins appear as 100 on screen, because Shop displays
								// half of money.
								money += 200;
								PlayerPrefs.SetInt("BallsMoney", money);
								if (sfx == 1)
								{
									gameObject.GetComponent<AudioSource>().clip = video;
									gameObject.GetComponent<AudioSource>().Play();
								}
								//analytics
								analitika.LogScreen("FreeCoins v shop meniju, USPELO");
							}
						}
					});
					// This click sound plays as soon as Show is called, whatever the video's
					// result turns out to be.
					if (sfx == 1)
					{
						gameObject.GetComponent<AudioSource>().clip = click;
						gameObject.GetComponent<AudioSource>().Play();
					}
                    //analytics
                    analitika.LogScreen("FreeCoins v shop meniju");
				}
				
				//FreeCoins Button
				if (Input.GetButtonUp("Fire1") && hitt.transform.tag == "FreeCoins" && adsShowing == false && block == false) 
				{
					adsShowing = true;
					Debug.Log("Clicked");
					// This follows the same flow as the shop-menu button above and differs only in
					// the analytics screen names.
					Advertisement.Show("rewardedVideoZone", new ShowOptions {
						pause = true,
						resultCallback = result => {
							adsShowing = false;
							if (result == ShowResult.Finished)
							{
								fader.SetActive(true);
								videoFinished.SetActive(true);
								block = true;
								money += 200;
								PlayerPrefs.SetInt("BallsMoney", money);
								if (sfx == 1)
								{
									gameObject.GetComponent<AudioSource>().clip = video;
									gameObject.GetComponent<AudioSource>().Play();
								}
								//analytics
								analitika.LogScreen("FreeCoins v main meniju, USPELO");
							}
						}
					});
                    if (sfx == 1)
                    {
                        gameObject.GetComponent<AudioSource>().clip = click;
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    //analytics
                    analitika.LogScreen("FreeCoins v main meniju");
				}

				//X gumb...zapre okno
				if (Input.GetButtonUp("Fire1") && hitt.transform.tag == "Close" && blockSome == false) 
				{
					// Close checks blockSome rather than block, because block is already raised
					// while the reward popup is open.
					StartCoroutine (Close ());
					if (sfx == 1)
					{
						gameObject.GetComponent<AudioSource>().clip = click;
						gameObject.GetComponent<AudioSource>().Play();
					}
				}

                //how to play close
                if (Input.GetButtonUp("Fire1") && hitt.transform.tag == "HowToClose" && blockSome == false)
                {
                    StartCoroutine(CloseHowToPlay());
                    // Saving 1 here stops Awake from showing the how-to-play overlay on later
                    // loads.
                    onlyOncePerInstall = 1;
                    PlayerPrefs.SetInt("HowToPlayOnlyOnce", onlyOncePerInstall);
                    if (sfx == 1)
                    {
                        gameObject.GetComponent<AudioSource>().clip = click;
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                }

                //shop detect button click
                if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyGreen" && colorSpawn == 1 && block == false)
				{
					// Tiers are bought strictly in order, since each buy tag requires colorSpawn
					// to equal the previous tier. Stored prices are 2000, 5000, 14000, 30000,
					// 80000 and 200000. Example: with money 4500 (shown as 2250), buying green
					// leaves 2500 (shown as 1250) and sets colorSpawn to 2, which enables BuyBlue
					// and the second ball prefab.
					if (money >= 2000)
					{
						money -= 2000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						greenM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 2;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Zelen kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						// When money is short, nothing changes except the error sound.
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}

				// This is the second tier, and it can be bought only after green has set
				// colorSpawn to 2.
				if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyBlue" && colorSpawn == 2 && block == false)
				{
					if (money >= 5000)
					{
						money -= 5000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						blueM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 3;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Moder kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}

				if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyOrange" && colorSpawn == 3 && block == false)
				{
					if (money >= 14000)
					{
						money -= 14000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						orangeM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 4;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Oranzen kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}

				if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyPink" && colorSpawn == 4 && block == false)
				{
					if (money >= 30000)
					{
						money -= 30000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						pinkM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 5;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Roznat kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}

				if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyPurple" && colorSpawn == 5 && block == false)
				{
					if (money >= 80000)
					{
						money -= 80000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						purpleM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 6;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Vijolicni kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}

				// This is the last tier; buying it sets colorSpawn to 7, which is the highest
				// value Shop checks for.
				if(Input.GetButtonUp("Fire1") && hitt.transform.tag == "BuyRed" && colorSpawn == 6 && block == false)
				{
					if (money >= 200000)
					{
						money -= 200000;
						PlayerPrefs.SetInt ("BallsMoney", money);
						redM.GetComponent<TextMesh> ().text = "Purchased";
						colorSpawn = 7;
						PlayerPrefs.SetInt ("Cups", colorSpawn);
						//analytics
						analitika.LogScreen ("Rdec kozarec kupljen");
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = cash;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						if (sfx == 1)
						{
							gameObject.GetComponent<AudioSource>().clip = error;
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Halfway through the one-second fade, while the screen is covered, this object moves to x =
	/// 10. block stays raised for the whole second.
	/// </summary>
	IEnumerator GoToShop ()
	{
		block = true;
		blackFader.SetActive (true);
		blackFader.GetComponent<Animation> ().Play ("FadeOutIn");
		yield return new WaitForSeconds (0.5f);
		transform.position = new Vector3 (10, 0, -10);
		yield return new WaitForSeconds (0.5f);
		blackFader.SetActive (false);
		block = false;
	}

	/// <summary>
	/// This works the same way as GoToShop but moves the object to x = -10.
	/// </summary>
	IEnumerator GoToScore ()
	{
		block = true;
		blackFader.SetActive (true);
		blackFader.GetComponent<Animation> ().Play ("FadeOutIn");
		yield return new WaitForSeconds (0.5f);
		transform.position = new Vector3 (-10, 0, -10);
		yield return new WaitForSeconds (0.5f);
		blackFader.SetActive (false);
		block = false;
	}

	/// <summary>
	/// The fader and the popup fade together. After one second block and blockSome are cleared and
	/// the popup is deactivated.
	/// </summary>
	IEnumerator Close ()
	{
		block = true;
		blockSome = true;
		fader.GetComponent<Animation> ().Play ("FadeOutALL");
		videoFinished.GetComponent<Animation> ().Play ("FadeOutALL");
		yield return new WaitForSeconds (1f);
		block = false;
		videoFinished.SetActive(false);
		blockSome = false;
	}

	/// <summary>
	/// This mirrors Close, but for the how-to-play overlay, which is deactivated when the fade
	/// ends.
	/// </summary>
	IEnumerator CloseHowToPlay()
	{
		block = true;
        blockSome = true;
        fader.GetComponent<Animation>().Play("FadeOutALL");
		howToPlay.GetComponent<Animation>().Play("FadeOutALL");
		yield return new WaitForSeconds(1f);
		block = false;
		howToPlay.SetActive(false);
        blockSome = false;
    }

	/// <summary>
	/// The scene loads after a one-second fade, with block raised so no other tap can start another
	/// transition. Every mode loads the same scene and differs only in the GameMode value saved
	/// before this coroutine starts.
	/// </summary>
	IEnumerator Play ()
	{
		block = true;
		blackFader.SetActive (true);
		blackFader.GetComponent<Animation> ().Play ("FadeInALL");
		yield return new WaitForSeconds (1f);
		block = false;
		Application.LoadLevel ("GameNormal");
	}

	/// <summary>
	/// This returns to the centre view through GoHome and is ignored during a fade.
	/// </summary>
	public void GoHomeButton ()
	{
		if (block == false)
		{
			StartCoroutine (GoHome ());
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// The click sound is started just before Application.Quit.
	/// </summary>
	public void Quit ()
	{
		if (block == false)
		{
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
			//analytics
			analitika.LogScreen ("Zapusti igro");
			//quit game
			Application.Quit ();
		}
	}

	public void GoToShopButton ()
	{
		if (block == false)
		{
			StartCoroutine (GoToShop ());
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	public void GoToScoreButton ()
	{
		if (block == false)
		{
			StartCoroutine (GoToScore ());
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Each tap toggles the mode picker: the first shows it and the next hides it. Both branches do
	/// nothing while block is raised.
	/// </summary>
	public void PlayButton () 
	{
		if (block == false && blockPlay == false) 
		{
			gameModeGUI.SetActive (true);
			blockPlay = true;
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		} 
		else if (block == false && blockPlay == true) 
		{
			gameModeGUI.SetActive (false);
			blockPlay = false;
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Saved GameMode values are 1 for normal, 0 for fast, 2 for slow and 3 for relax.
	/// </summary>
	public void PlayNormalButton ()
	{
		if (block == false)
		{
            //GameMode
			PlayerPrefs.SetInt ("GameMode", 1);
			StartCoroutine (Play ());

			//analytics
			analitika.LogScreen ("NormalMode");
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	public void PlayFastButton ()
	{
		if (block == false)
		{
            //GameMode
            PlayerPrefs.SetInt ("GameMode", 0);
			StartCoroutine (Play ());

			//analytics
			analitika.LogScreen ("FastMode");
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	public void PlayRelaxButton ()
	{
		if (block == false)
		{
            //GameMode
            PlayerPrefs.SetInt ("GameMode", 3);
			StartCoroutine (Play ());

            //analytics
            analitika.LogScreen ("RelaxMode");
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

    /// <summary>
    /// Despite its name, MusicOn stores 0, which Update treats as muted; MusicOff stores 1, which
    /// plays the track at 0.75.
    /// </summary>
    public void MusicOn()
	{
        if (block == false)
        {
            music = 0;
            PlayerPrefs.SetInt("MusicControl", music);

            //SFX
            if (sfx == 1)
            {
                gameObject.GetComponent<AudioSource>().clip = click;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

    public void MusicOff()
	{
        if (block == false)
        {
            music = 1;
            PlayerPrefs.SetInt("MusicControl", music);

            //SFX
            if (sfx == 1)
            {
                gameObject.GetComponent<AudioSource>().clip = click;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// This stores 0, so the sfx == 1 check just below finds it false and no click plays. SFXOff
    /// stores 1, so its click does play.
    /// </summary>
    public void SFXOn ()
	{
		if (block == false)
		{
			sfx = 0;
			PlayerPrefs.SetInt ("SFXControl", sfx);
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	public void SFXOff ()
	{
		if (block == false)
		{
			sfx = 1;
			PlayerPrefs.SetInt ("SFXControl", sfx);
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	public void PlaySlowButton ()
	{
		if (block == false)
		{
            //GameMode
            PlayerPrefs.SetInt ("GameMode", 2);
			StartCoroutine (Play ());

            //analytics
            analitika.LogScreen ("SlowMode");
			//SFX
			if (sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// The object moves back to x = 0 halfway through the fade.
	/// </summary>
	IEnumerator GoHome ()
	{
		block = true;
		blackFader.SetActive (true);
		blackFader.GetComponent<Animation> ().Play ("FadeOutIn");
		yield return new WaitForSeconds (0.5f);
		transform.position = new Vector3 (0, 0, -10);
		yield return new WaitForSeconds (0.5f);
		blackFader.SetActive (false);
		block = false;
	}

	//rate page
	public void RateAPP() 
	{
		if (block == false) 
		{
			//analytics
			analitika.LogScreen ("Oceni igro");
			Application.OpenURL("market://details?id=com.syvolia.game100balls");
			//SFX
			if(sfx == 1)
			{
				gameObject.GetComponent<AudioSource>().clip = click;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// The checks run every frame and build on each other. Example with colorSpawn 3: the green and
	/// blue labels read "Purchased", blueL and orangeL are hidden, and blueM and orangeM are shown,
	/// while the pink objects are left as they were.
	/// </summary>
	void Shop ()
	{
        if (colorSpawn >= 2) { 
			greenM.GetComponent<TextMesh> ().text = "Purchased";
			blueL.SetActive (false);
			blueM.SetActive (true);					
		}
		if (colorSpawn >= 3) { 
			blueM.GetComponent<TextMesh> ().text = "Purchased";
			orangeL.SetActive (false);
			orangeM.SetActive (true);					
		}
		if (colorSpawn >= 4) { 
			orangeM.GetComponent<TextMesh> ().text = "Purchased";
			pinkL.SetActive (false);
			pinkM.SetActive (true);					
		}
		if (colorSpawn >= 5) { 
			pinkM.GetComponent<TextMesh> ().text = "Purchased";
			purpleL.SetActive (false);
			purpleM.SetActive (true);					
		}
		if (colorSpawn >= 6) { 
			purpleM.GetComponent<TextMesh> ().text = "Purchased";
			redL.SetActive (false);
			redM.SetActive (true);					
		}
		if (colorSpawn == 7) { 
			redM.GetComponent<TextMesh> ().text = "Purchased";
		}

		//money display
		int k = money / 2;
		moneyText.GetComponent<TextMesh> ().text = k.ToString ();
	}

	/// <summary>
	/// This moves the object vertically with a pointer drag, limited by outerTop and outerBottom.
	/// </summary>
	void CameraDrag ()
	{
		Vector2 mousePosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		float leftEdge = Screen.height * 0.2f;
		float rightEdge = Screen.height - Screen.height * 0.2f;

		if (mousePosition.x < leftEdge)
		{
			cameraDragging = true;
		}
		else if (mousePosition.x > rightEdge)
		{
			cameraDragging = true;
		}

		if (cameraDragging)
		{
			// The press frame only records where the drag started and moves nothing.
			if (Input.GetMouseButtonDown (0))
			{
				dragOrigin = Input.mousePosition;
				return;
			}

			if (!Input.GetMouseButton (0))
			{
				return;
			}

			// The offset is measured from the press point rather than from the last frame, so each
			// frame moves the object by the whole drag distance scaled by dragSpeed. Example:
			// dragging up by half the screen gives pos.y 0.5 and move.y -0.05 per frame.
			Vector3 pos = Camera.main.ScreenToViewportPoint (Input.mousePosition - dragOrigin);
			Vector3 move = new Vector3 (0, -pos.y * dragSpeed, 0);

			if (move.y > 0f)
			{
				// The object moves only while it is below outerTop, and if it ends up above y = 0
				// it snaps back to (10, 0, -10).
				if (transform.position.y < outerTop)
				{
					transform.Translate (move, Space.World);
				}
				if (transform.position.y > 0f)
				{
					transform.position = new Vector3 (10, 0, -10);
				}
			}
			else
			{
				// The object moves only while it is above outerBottom, and if it goes below -9.5
				// it snaps to (10, -9.5, -10).
				if (transform.position.y > outerBottom)
				{
					transform.Translate (move, Space.World);
				}
				if (transform.position.y < -9.5f)
				{
					transform.position = new Vector3 (10, -9.5f, -10);
				}
			}
		}
	}
}
