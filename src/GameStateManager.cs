/*
 * Keeps game state in statics and in one lazily created component that persists across scenes.
 * Instance calls the current delegate, which starts as init. The first call creates the host
 * object, sets lives to StartingLives, score to StartingScore and the high score to unknown, then
 * points current at final so later calls return that same object. StartGame and LoadScore read the
 * offline best from PlayerPrefs, onBallLost counts lives down to EndGame, and EndGame saves a
 * beaten best score.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class GameStateManager : MonoBehaviour
{
	public static readonly string   ServerURL       = "http://www.games.example/";

	public static readonly int      StartingLives   = 100;
	public static readonly int      StartingScore   = 0;
	public static readonly int		ExtraBalls		= 40;
	
	
	private static GameStateManager instance; 
	
	public static bool isLoading;
	public static bool isLoadingScores;
	public static bool canUpdateScore;
	
	private int score;
	/// <summary>
	/// Null means the online high score is not known yet. HighScore reads it as 0, and EndGame
	/// compares against it only when it is set.
	/// </summary>
	private int? highScore;
	public static int highScoreOffline;
	public static int highLevelOffline;
	public static bool ScoringLockout;
	public static bool highScorePending;
	
	private int lives;

	public static int CoinBalance;
		
		public static int NumBombs;
	
	
	
	public static string FriendName = "Blue Guy";
	public static string FriendID = null;
	public static string MyID = null;
	
	public static string Username;
	public static Texture UserTexture;
	public static Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();
	public static Texture FriendTexture = null;
	public static int CelebFriend = -1;
	public static List<object> Friends;
	public static List<object> InvitableFriends = new List<object>();
	
	public static bool ScoresReady = false;
	
	private static List<object> scores;
	public static List<object> Scores
	{
		get {
			return scores;
		}
		// Any assignment, even null, sets ScoresReady.
		set {
			scores = value;
			ScoresReady = true;
		}
	}
	
	public static int Score
	{
		get {
			return Instance.score;
		}
	}
	
	public static int HighScore
	{
		get {
			return Instance.highScore.HasValue ? Instance.highScore.Value : 0;
		}
		set {
			Instance.highScore = value;
		}
	}
	
	public static int LivesRemaining
	{
		get {
			return Instance.lives;
		}
	}
	
	public static GameStateManager Instance { get { return current(); } }
	delegate GameStateManager InstanceStep();
	
	static InstanceStep init = () => 
	{
		var obj = new GameObject("GameStateManagerManager");
		instance = obj.AddComponent<GameStateManager>();

		instance.lives = StartingLives;
		instance.score = StartingScore;
		instance.highScore = null;

		current = final;
		return instance;
	};
	
	static InstanceStep   final = () => { return instance; };
	static InstanceStep current = init;
	void Awake() 
	{
		DontDestroyOnLoad(this);
	}

	public void StartGame()
	{
		highScoreOffline =  PlayerPrefs.GetInt("100BallzOfflineBestScore");
		highLevelOffline =  PlayerPrefs.GetInt("100BallzOfflineBestLevel");
		lives = StartingLives;
		score = StartingScore;
		ScoringLockout = false;
		Time.timeScale = 1;
		canUpdateScore = true;
	}
	public void ExtraBallsComplete(){
		// Sets rather than adds: lives becomes ExtraBalls (40) whatever was left, and play resumes
		// at normal time scale.
		lives = ExtraBalls;
		ScoringLockout = false;
		Time.timeScale = 1;
	}
	public void LoadScore()
	{
		highScoreOffline =  PlayerPrefs.GetInt("100BallzOfflineBestScore");
		highLevelOffline =  PlayerPrefs.GetInt("100BallzOfflineBestLevel");
		// A missing level key reads as 0, so level 1 is stored in its place; a new install shows
		// "Level 1".
		if(highLevelOffline==0){
		highLevelOffline=1;
		PlayerPrefs.SetInt("100BallzOfflineBestLevel",1);
		}
	}
	
	public static void UpdateScore(int value)
	{
		Instance.score += value;
	}
	
	public static void onBallLost()
	{
		
		// Decrements before comparing: with 100 lives, the 100th lost ball brings the count to 0
		// and ends the game.
		if(--Instance.lives == 0){
			EndGame();
		}
	}
		
	public static void EndGame()
	{
		Debug.Log("EndGame Instance.highScore = " + Instance.highScore + "\nInstance.score = " + Instance.score);
					   FBAppEvents.GameComplete(Instance.score);
					   
		// Example: logged out, or with the online high score still null, a score of 50 against an
		// offline best of 30 takes the second branch and saves 50. A score of 20 changes nothing.
		if (FB.IsLoggedIn && Instance.highScore != null && Instance.highScore.Value < Instance.score) {
			Debug.Log("Player has new high score :" + Instance.score);
			Instance.highScore = Instance.score;
			highScoreOffline = System.Math.Max(highScoreOffline, Instance.score);
			PlayerPrefs.SetInt("100BallzOfflineBestScore",highScoreOffline);
			
		}
		else if(highScoreOffline <Instance.score){
			highScoreOffline = Instance.score;
			PlayerPrefs.SetInt("100BallzOfflineBestScore",highScoreOffline);
		}
	}
	
	public static void CallUIRedraw()
	{
		// Finds the camera by object name; if no object is called "Main Camera", nothing is
		// redrawn.
		var go = GameObject.Find("Main Camera");
		if( go ) {
			go.GetComponent<GameMenu>().RedrawUI();
		}
	}
}
