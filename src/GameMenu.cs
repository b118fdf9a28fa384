/*
 * Handles login and the start of play from the menu. Awake and app resume make sure the SDK is
 * initialized, and InitCallback treats an existing session as a completed login. OnLoginComplete
 * either restores the login button on failure, or sets the loading flags, requests player and
 * friend data and switches MainMenuScript to its logged-in buttons. RedrawUI later clears those
 * flags. UpdateScores fetches scores once per game, after GameStateManager.StartGame opens it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class GameMenu : MonoBehaviour 
{ 
	public GameObject LoadingText;
	public bool isLoading;
	public Button LoginButton;
	public Button InviteFriendButton;
	public float scrollVertical;

	public GameObject LeaderboardPanel;
	public GameObject LeaderboardItemPrefab;
	public ScrollRect LeaderboardScrollRect;

	public GameObject InviteFriendPanel;
	public GameObject InviteFriendItemPrefab;
	public GameObject InviteFriendItemPrefabGold;
	public GameObject InviteFriendItemPrefabSilver;
	public GameObject InviteFriendItemPrefabBronze;
	public ScrollRect InviteFriendScrollRect;

	public GameObject PaymentPanel;

	void Awake()
	{
		if (!FB.IsInitialized)
		{
			// Initialize the Facebook SDK
			FB.Init(InitCallback);
		}
	}
	
	/// <summary>
	/// Does nothing in the editor or on pause. On resume it logs a launch event if the SDK is
	/// ready, or initializes it again if not.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		
		if (Application.isEditor) {
			return;
		}
		
		// Check the pauseStatus to see if we are in the foreground
		// or background
		
		if (!pauseStatus)
		{
			//app resume
			if (FB.IsInitialized) {
				FBAppEvents.LaunchEvent();
			} else {
				FB.Init(InitCallback);
			}
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		Debug.Log("OnLevelWasLoaded");
		// Only scene index 1 counts as the main menu. A pending high score sets isLoadingScores,
		// which makes LeaderboardC wait and UpdateScores skip until RedrawUI clears it.
		if( level == 1 && FB.IsInitialized )
		{
			Debug.Log("Returned to main menu");
						if( FB.IsLoggedIn )
						{
							RedrawUI();
							
							if( GameStateManager.highScorePending ){
								GameStateManager.isLoadingScores = true;
								GameStateManager.highScorePending = false;
								GameStateManager.canUpdateScore = false;
							}
							else if( GameStateManager.HighScore < GameStateManager.highScoreOffline ){
							}
							
						}
		}
	}

	private void InitCallback ()
	{
		Debug.Log("InitCallback");
		FBAppEvents.LaunchEvent();
		if (FB.IsLoggedIn)
		{
			Debug.Log("Already logged in");
			OnLoginComplete();
		}
	}

	public void OnLoginClick()
	{
		Debug.Log("OnLoginClick");
		// The button stays disabled until OnLoginComplete runs, so a second login prompt cannot be
		// opened meanwhile.
		LoginButton.interactable = false;
		FBLogin.PromptForLogin(OnLoginComplete);
		
		
		Analitika.LogEvent("Facebook", "ButtonClick", "LogIn", 1);
	}

	private void OnLoginComplete()
	{
		Debug.Log("OnLoginComplete");
		
		
		if (!FB.IsLoggedIn)
		{
			//log in failed -- unblock button
			LoginButton.interactable = true;
			LoginButton.gameObject.SetActive(true);
			InviteFriendButton.gameObject.SetActive(false);
			
			Camera.main.GetComponent<MainMenuScript>().logout.SetActive(false);
			Camera.main.GetComponent<MainMenuScript>().connectfacebook.SetActive(true);
			
			Analitika.LogEvent("Facebook", "ButtonClick", "LogIn Failed", 1);
			
		}
		else
		{
			LoadingText.SetActive(true);
			GameStateManager.isLoading = true;
			FBGraph.GetPlayerInfo();
			FBGraph.GetFriends();
			
			
			GameStateManager.canUpdateScore = false;
			
			Camera.main.GetComponent<MainMenuScript>().logout.SetActive(true);
			Camera.main.GetComponent<MainMenuScript>().connectfacebook.SetActive(false);
			
			// This checks that the leaderboardMenu reference is set, not whether the panel is
			// active, so RedrawIt runs on every successful login when it is assigned.
			if(Camera.main.GetComponent<MainMenuScript>().leaderboardMenu)
			{
			Camera.main.GetComponent<MainMenuScript>().RedrawIt();
			}
			
			Analitika.LogEvent("Facebook", "ButtonClick", "LogIn Worked", 1);
		}
	}


	public void RedrawUI(){
		InviteFriendButton.gameObject.SetActive(true);
		LoginButton.gameObject.SetActive(false);
		LoadingText.SetActive(false);
		GameStateManager.isLoading=false;
		GameStateManager.isLoadingScores=false;
	}
	
	
	public void Return(){
	if(GameStateManager.isLoadingScores)
	{
	LoadingText.SetActive(false);
	MainMenuScript menu = Camera.main.GetComponent<MainMenuScript>();
	menu.StopCoroutine(menu.leaderboardSwitch);
	menu.leaderboardSwitch = null;
	}
	LoadingText.SetActive(false);
	}

	public void UpdateScores()
	{
		// At most one fetch per game: StartGame sets canUpdateScore and this clears it. Nothing is
		// fetched while logged out or while scores are loading.
		if(FB.IsLoggedIn && GameStateManager.canUpdateScore && !GameStateManager.isLoadingScores){
			Debug.Log("UpdateTheScore");
			FBGraph.GetScores();
			GameStateManager.canUpdateScore=false;
		}
	}
	
	public void OnPlayClicked()
	{
		Debug.Log("OnPlayClicked");
		Fader.FadeOut=true;
		Fader.whatToDoNext=2;
		
		// Resets lives, score, time scale and the score-update flag before the next scene is
		// played.
		GameStateManager.Instance.StartGame();

		
		Analitika.LogEvent("Buttons", "Click", "Play", 1);
						Analitika.LogScreen("Play");
	}
	
	public void OnBragClicked()
	{
		Debug.Log("OnBragClicked");
		
		GameStateManager.Instance.LoadScore();
		
		FBShare.ShareBrag();
	}
	
	public void OnStoreClicked()
	{
		Debug.Log("OnStoreClicked");
		
		PaymentPanel.SetActive(true);
	}

	
}
