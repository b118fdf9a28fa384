using UnityEngine;

public enum ADCVideoZoneType { None, Interstitial, V4VC };

public class VideoAd : MonoBehaviour {
	
	public GameController gameController;

	public string appId = string.Empty;
	public string zoneId = string.Empty;

	// Use this for initialization
	void Start () {
		Initialize ();

		//Production ID of AdColony
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneId = "YOUR_ADCOLONY_ZONE_ID";
	}
	
	// Update is called once per frame
	void Update () {	
		PerformVideoReadyCheck();
	}
	
	public void PerformVideoReadyCheck()
	{
		if(AdColony.IsVideoAvailable(zoneId))
		{
			gameController.isAvaliable = true;
		}
		else
		{
			gameController.isAvaliable = false;
		}
	}
	
	
	public void Initialize()
	{
		//Sets delegates to handle video completion events
		AdColony.OnVideoFinished = new AdColony.VideoFinishedDelegate( this.OnVideoFinished );
		AdColony.OnV4VCResult = new AdColony.V4VCResultDelegate( this.OnV4VCResult );
		
		//Configure the ADC app
		AdColony.Configure("version:2.03,store:google","YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
	}
	
	public void PlayV4VCAd()
	{
		AdColony.ShowV4VC( false, zoneId );
	}
	


	private void OnVideoFinished(bool ad_was_shown)
	{
		//Code to execute after interstitial ad is closed
		// Called when AdColony.ShowVideoAd returns or one of the following events occur:
		// - User returns to the app without watching any ad due to a no or slow internet connection
		// - The video ad plays through fully
		// - The user clicks on the video ad, which sends them to the app store
		// - The user exits out of the video early
		// Use this delegate to resume app play after the interstitial
		
		gameController.watchVideoMenu.SetActive(false);
		gameController.watchVideoMenuFinished.SetActive(true);
		gameController.blocker = false;


	}
	
	private void OnV4VCResult(bool success, string name, int amount)
	{
		//Code to execute after V4VC ad is closed
		//This delegate is called when AdColony.ShowV4VC() is closed
		//and reports if viewer receives credit
		
		if(success)
		{		
			//Whatever you'd like to do with the credit received
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			gameController.balls += amount;

		}

		else
		{
			gameController.StartCoroutine(gameController.GameOver());
			gameController.fromVideo = true;
			gameController.watchVideoMenu.SetActive(false);
		}
		
		
	}
	
}
