/*
 * Runs the main menu screen. The home, leaderboard and settings bottom buttons each start a
 * coroutine that plays the current panel's out animation, activates the target panel and moves the
 * spinning ball to the pressed button. After a 0.05 second wait, the coroutine deactivates the
 * other panels. The leaderboard switch first waits while GameStateManager.isLoadingScores is set,
 * then shows either the online layout through RedrawIt or the saved offline best score and level.
 * Other handlers toggle and save the sound setting, log out, and open the invite, rating, fan page
 * and feedback mail views, logging each click to Analitika.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using Facebook.Unity;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

public class MainMenuScript : MonoBehaviour {

	public GameObject homeButton;
	public GameObject leaderboardButton;
	public GameObject shopButton;
	public GameObject settingsButton;
	public GameObject playOptions;
	public GameObject multiplayerOptions;
	public GameObject connecttofbleaderboardui;
	public GameObject alertui;
	public GameObject oflineScore;
	public GameObject onlineScore;
	/// <summary>
	/// Rotating child of the selected bottom button. Update spins it every frame, and each panel
	/// switch stops it with the rotate-out animation before replacing it.
	/// </summary>
	private GameObject whatToRotate;
	public GameMenu gameMenu;
	
	/// <summary>
	/// Saved sound setting, where 0 means on and 1 means off. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so a first launch starts with sound on.
	/// </summary>
	public int Sounds;
	public Text score;
	public Text scoreOnline;
	public Text level;
	public Text soundText;
	public Image soundImage;
	public Sprite SoundOnImage;
	public Sprite SoundOffImage;
	public GameObject connectfacebook,logout,fbInMenu,inviteFriendmenu,homeMenu,leaderboardMenu,settingsMenu,inviteMenu;
	public AudioSource click;
	private bool checker;
	/// <summary>The running leaderboard switch, kept so GameMenu.Return can stop it.</summary>
	public Coroutine leaderboardSwitch;
	
	// Use this for initialization
	void Start () {
		whatToRotate = homeButton.transform.Find("RotatableObject").gameObject;
		whatToRotate.GetComponent<Animation>().Play("RotateMainButtonIn");
		Sounds = PlayerPrefs.GetInt("SoundSettings");
		Fader.FadeIn = true;
		if(Sounds==0){
			soundImage.sprite=SoundOnImage;
			soundText.text="On";
		}
		else{
			soundImage.sprite=SoundOffImage;
			soundText.text="Off";
		}
		homeMenu.GetComponent<Animation>().playAutomatically=true;

		Analitika.LogScreen("Main Menu");
	}

	void Update () {
		RotateBallOnSelectedButton(whatToRotate);	
	}
	
	public void MultiplayerButton(){
		homeMenu.GetComponent<Animation>().Play("HomeMenuInMultiplayer");
		multiplayerOptions.SetActive(true);
	}
	
	public void BackButton(){
		homeMenu.GetComponent<Animation>().Play("HomeMenuBack");
	}
	
	//--------------BOTTOM BUTTONS STARTS HERE
	private void RotateBallOnSelectedButton(GameObject ballToRotate){
		ballToRotate.GetComponent<RectTransform>().Rotate(Vector3.back * Time.deltaTime * 100);
	}
	
	public void HomeButton(){
		// A press on the panel that is already showing is ignored, so repeated taps neither
		// restart the transition nor log duplicate clicks.
		if(!homeMenu.activeSelf){
			StartCoroutine(HomeC());
			Analitika.LogEvent("Buttons", "Click", "Bottom Home Button", 1);
		}
	}
	public void LeaderboardButton(){
	if(!leaderboardMenu.activeSelf && leaderboardSwitch == null){
			leaderboardSwitch = StartCoroutine(LeaderboardC());
			Analitika.LogEvent("Buttons", "Click", "Bottom Leaderboard Button", 1);
		}
	}
	
	public void SettingsButton(){
		if(!settingsMenu.activeSelf){
			StartCoroutine(SettingsC());
			if(FB.IsLoggedIn){
				connectfacebook.SetActive(false);
				logout.SetActive(true);
			}
			else{
				connectfacebook.SetActive(true);
				logout.SetActive(false);
			}
			Analitika.LogEvent("Buttons", "Click", "Bottom Settings Button", 1);
		}
	}
	//------bottom buttons END HERE
	
	
	//------invite friend stars here
	
	public void InviteFriend(){
		FB.Mobile.AppInvite(new Uri("https://fb.me/YOUR_APP_LINK_ID"), new Uri("http://games.example/sharing/Share100BallsImage.jpg"), null);
		Analitika.LogEvent("Buttons", "Click", "Invite Friend", 1);
	}
	
	void AppInviteCallback (IAppRequestResult resoul)
	{
		if (resoul.Error != null)
		{
		}
		else if (resoul.Cancelled)
		{
			return;
		}
	}
	
	/// <summary>
	/// Flips the setting: 1 (off) becomes 0 and enables the music source, anything else becomes 1
	/// and disables it. The value is saved at once so Start reads it on the next launch.
	/// </summary>
	public void SoundButton(){
		if(Sounds==1){
			soundImage.sprite=SoundOnImage;
			soundText.text="On";
			Sounds = 0;
			PlayerPrefs.SetInt("SoundSettings",Sounds);
			Music.audio.enabled=true;
		}
		else{
			soundImage.sprite=SoundOffImage;
			soundText.text="Off";
			Sounds = 1;
			PlayerPrefs.SetInt("SoundSettings",Sounds);
			Music.audio.enabled=false;
		}
		
		Analitika.LogEvent("Buttons", "Click", "Sound", 1);
	}

	
	//----target page fan page
	public void FanPage(){

		Application.OpenURL("fb://page/YOUR_PAGE_ID");
		Analitika.LogEvent("Buttons", "Click", "FanPage", 1);
	}
	public void RateUs(){
		
		NPBinding.Utility.OpenStoreLink("com.example.game100balls");
		Analitika.LogEvent("Buttons", "Click", "RateUs", 1);
	}
	//--------share via email feedback
	
	public void ShareViaEmail(){
		// The mail view opens only when the device reports a mail service; otherwise nothing
		// happens and no click is logged.
		if (NPBinding.Sharing.IsMailServiceAvailable())
		{
			
			MailShareComposer _shareComposer	= new MailShareComposer();
			_shareComposer.ToRecipients			= new string[]{"contact@games.example"};
			_shareComposer.Subject				= "Feedback";
			NPBinding.Sharing.ShowView(_shareComposer, OnFinishedSharing);
 		Analitika.LogEvent("Buttons", "Click", "FeedBack", 1);
		}
		else{
		
		}
	}
	
	void OnFinishedSharing(eShareResult _result)
	{
	}
	
	//---------------------facebook menu things
	public void Loggout(){
		// After logging out, returns the buttons to the logged-out state: connect shown and
		// clickable, logout and invite hidden.
		FB.LogOut();
		connectfacebook.SetActive(true);
		logout.SetActive(false);
		fbInMenu.SetActive(true);
		inviteFriendmenu.SetActive(false);
		fbInMenu.GetComponent<Button>().interactable=true;
		
		
		Analitika.LogEvent("Buttons", "Click", "Logout of Facebook", 1);
	}



	
	/// <summary>
	/// Polls every 0.05 seconds while scores are loading and shows the loading text meanwhile, so
	/// the panel is filled only after the load flag clears.
	/// </summary>
	public IEnumerator LeaderboardC(){
	yield return new WaitForSeconds(0.05f);
	
	
		while(GameStateManager.isLoadingScores){
		 		  	 	 gameMenu.LoadingText.SetActive(true);
		 yield return new WaitForSeconds(0.05f);
		 }
		
		if(homeMenu.activeSelf){
			homeMenu.GetComponent<Animation>().Play("HomeMenuOut");
			if(playOptions.transform.position.x>0)
				{
			playOptions.SetActive(false);
			}
			else{
			playOptions.SetActive(true);
			}
		}
		else if(settingsMenu.activeSelf){
			settingsMenu.GetComponent<Animation>().Play("SettingsMenuOut");
		}
		
		if(FB.IsLoggedIn)
		{
			gameMenu.LoadingText.SetActive(false);
			RedrawIt();
			
		}
		else{
			// Offline path: LoadScore re-reads the saved best score and level and turns a missing
			// level into 1, so a new player sees "Level 1".
			if(score.gameObject)
			{
			GameStateManager.Instance.LoadScore();
			score.text = GameStateManager.highScoreOffline.ToString();
			}
			
			if(level.gameObject)
			{
			GameStateManager.Instance.LoadScore();
			level.text = "Level "+ GameStateManager.highLevelOffline.ToString();
			}
		}
		
			// The leaderboard is activated before the wait and the other panels are deactivated
			// after it, which gives their out animations 0.05 seconds to play.
			leaderboardMenu.SetActive(true);
			whatToRotate.GetComponent<Animation>().Play("RotateMainButtonOut");
			whatToRotate = leaderboardButton.transform.Find("RotatableObject").gameObject;
			whatToRotate.GetComponent<Animation>().Play("RotateMainButtonIn");
			yield return new WaitForSeconds(0.05f);
			
		homeMenu.SetActive(false);
		settingsMenu.SetActive(false);
		leaderboardSwitch = null;

	}
	
	/// <summary>
	/// Switches the leaderboard to its online layout and fills the online score from the reloaded
	/// saved best. GameMenu also calls it after a successful login.
	/// </summary>
	public  void RedrawIt(){
		connecttofbleaderboardui.SetActive(false);
		alertui.SetActive(true);
		oflineScore.SetActive(false);
		onlineScore.SetActive(true);
		GameStateManager.Instance.LoadScore();
		scoreOnline.text = GameStateManager.highScoreOffline.ToString();
	}
	/// <summary>
	/// Same switch pattern as LeaderboardC but without the loading wait. It also restores the play
	/// options and closes the multiplayer options opened by MultiplayerButton.
	/// </summary>
	IEnumerator HomeC(){
		if(leaderboardMenu.activeSelf){
			leaderboardMenu.GetComponent<Animation>().Play("LeaderboardMenuOut");
		}
		else if(settingsMenu.activeSelf){
			settingsMenu.GetComponent<Animation>().Play("SettingsMenuOut");
		}
		
		homeMenu.SetActive(true);
		playOptions.SetActive(true);
		multiplayerOptions.SetActive(false);
		
		whatToRotate.GetComponent<Animation>().Play("RotateMainButtonOut");
		whatToRotate = homeButton.transform.Find("RotatableObject").gameObject;
		whatToRotate.GetComponent<Animation>().Play("RotateMainButtonIn");
		
		yield return new WaitForSeconds(0.05f);
		
		settingsMenu.SetActive(false);
		leaderboardMenu.SetActive(false);

	}
	
	IEnumerator SettingsC(){
		if(leaderboardMenu.activeSelf){
			leaderboardMenu.GetComponent<Animation>().Play("LeaderboardMenuOut");
		}
		else if(homeMenu.activeSelf){
			homeMenu.GetComponent<Animation>().Play("HomeMenuOut");
			if(playOptions.transform.position.x>0)
				{
			playOptions.SetActive(false);
			}
			else{
			playOptions.SetActive(true);
			}
		}
		settingsMenu.SetActive(true);
		whatToRotate.GetComponent<Animation>().Play("RotateMainButtonOut");
		whatToRotate = settingsButton.transform.Find("RotatableObject").gameObject;
		whatToRotate.GetComponent<Animation>().Play("RotateMainButtonIn");
		
		yield return new WaitForSeconds(0.05f);
		homeMenu.SetActive(false);
		leaderboardMenu.SetActive(false);
	}	


}
