/*
 * Two button behaviours forward presses to a singleton that wraps the Reign score API. Start
 * builds one leaderboard and nine achievement descriptors. It initialises Reign at launch only
 * when a PlayerPrefs flag records an earlier sign-in made from a page request. Otherwise opening
 * the leaderboard or achievements page runs Init, Authenticate and then the page through chained
 * callbacks. Game events report the distance score on death or win, the first-step achievement,
 * and the finish achievement, which is armed on a win and sent on restart.
 */
using UnityEngine;

public class AchievementsButton : MonoBehaviour
{
    // Called manually by the input manager.
	private void ButtonPress()
	{
        // Instance is null until a LeaderboardsAndAchievements has woken in some loaded scene.
        LeaderboardsAndAchievements.Instance.ShowAchievements();
	}
}

public class LeaderboardButton : MonoBehaviour
{
    // Called manually by the input manager.
	private void ButtonPress()
	{
		LeaderboardsAndAchievements.Instance.ShowLeaderboard();
	}
}

public class LeaderboardsAndAchievements : MonoBehaviour
{
	// Constants.
	private const string leaderboardName = "Best Distance";
	
	// Single instance.
	private static LeaderboardsAndAchievements instance;
	/// <summary>
	/// Set by the first instance to run Awake; later duplicates never replace it.
	/// </summary>
	public static LeaderboardsAndAchievements Instance { get { return instance; } }

	// Reign variables.
	private Reign.ScoreDesc myScoreDesc;
	/// <summary>
	/// Read as 0 or 1 from PlayerPrefs; it becomes 1 after a successful sign-in from either page
	/// request.
	/// </summary>
	private int hasScoreDescInitializedEver;
	/// <summary>
	/// Set on a win and cleared once the finish achievement has been reported on restart.
	/// </summary>
	private bool reportAchievement8;
	
	// Singleton.
	private void Awake()
	{
		// The first instance claims the singleton and survives scene loads. Later ones destroy
		// their GameObject and return before DontDestroyOnLoad.
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	// Event Subscription.
	private void OnEnable()
	{
        // ReportScore is bound to both OnDeath and OnWin, so a run reports its distance however it
        // ends.
        SpermWhale.OnDeath += ReportScore;
        Player.OnFirstStep += ReportAchievement0;
        SpermWhale.OnWin += SetAchievement8;
        SpermWhale.OnWin += ReportScore;
        Restart.OnRestart += ReportAchievement8;
	}
	
	private void OnDisable()
	{
        SpermWhale.OnDeath -= ReportScore;
        Player.OnFirstStep -= ReportAchievement0;
        SpermWhale.OnWin -= SetAchievement8;
        SpermWhale.OnWin -= ReportScore;
        Restart.OnRestart -= ReportAchievement8;
	}

	// Initialization.
	private void Start()
	{
		hasScoreDescInitializedEver = PlayerPrefs.GetInt("HasScoreDescInitializedEver", 0);

		// Leaderboards.
		Reign.LeaderboardDesc[] unifiedLeaderboards = new Reign.LeaderboardDesc[1];
		
		Reign.LeaderboardDesc leaderboard1 = new Reign.LeaderboardDesc();
		unifiedLeaderboards[0] = leaderboard1;
		leaderboard1.SortOrder = Reign.LeaderboardSortOrders.MaxIsBest;
		leaderboard1.ScoreFormat = Reign.LeaderbaordScoreFormats.FloatingPoint;
		// Scores are shown as floats with two decimals, and a higher distance ranks better.
		leaderboard1.ScoreFormat_DecimalPlaces = 2;
		leaderboard1.ID = leaderboardName;
		leaderboard1.Desc = leaderboardName;
		leaderboard1.Android_GooglePlay_ID = "GOOGLE_PLAY_LEADERBOARD_ID";
		leaderboard1.Android_GameCircle_ID = string.Empty;
		
		// Achievements.
		Reign.AchievementDesc[] unifiedAchievements = new Reign.AchievementDesc[9];
		
		// Each index matches its "AchievementN" ID. This class itself reports only 0 and 8; the
		// others go through the public ReportAchievements.
		unifiedAchievements[0] = new Reign.AchievementDesc();	// Single Step
		unifiedAchievements[1] = new Reign.AchievementDesc();	// Throw Object
		unifiedAchievements[2] = new Reign.AchievementDesc();	// Ice
		unifiedAchievements[3] = new Reign.AchievementDesc();	// Limbo
		unifiedAchievements[4] = new Reign.AchievementDesc();	// Hurdles
		unifiedAchievements[5] = new Reign.AchievementDesc();	// Wall E
		unifiedAchievements[6] = new Reign.AchievementDesc();	// Stairs
		unifiedAchievements[7] = new Reign.AchievementDesc();	// Tires
		unifiedAchievements[8] = new Reign.AchievementDesc();	// Win
		
		unifiedAchievements[0].ID = "Achievement0";
		unifiedAchievements[0].Name = "When in doubt, take the next small step";
		unifiedAchievements[0].Desc = "Take your first step in iTrousers.";
		unifiedAchievements[1].ID = "Achievement1";
		unifiedAchievements[1].Name = "When life gives you lemons...";
		unifiedAchievements[1].Desc = "Kick them around! Or make lemonade.";
		unifiedAchievements[2].ID = "Achievement2";
		unifiedAchievements[2].Name = "Ice ice baby";
		unifiedAchievements[2].Desc = "Made it passed the ice. Smooth.";
		unifiedAchievements[3].ID = "Achievement3";
		unifiedAchievements[3].Name = "Get low, get low";
		unifiedAchievements[3].Desc = "Made it passed the limbo bar. To the window, to the wall!";
		unifiedAchievements[4].ID = "Achievement4";
		unifiedAchievements[4].Name = "It hurdles so much";
		unifiedAchievements[4].Desc = "Despite these hurdles, you made it passed the hurdles.";
		unifiedAchievements[5].ID = "Achievement5";
		unifiedAchievements[5].Name = "Up and atom";
		unifiedAchievements[5].Desc = "My eyes! The goggles do nothing! Good job on making it passed the rocket boots.";
		unifiedAchievements[6].ID = "Achievement6";
		unifiedAchievements[6].Name = "Care stairs";
		unifiedAchievements[6].Desc = "Who knew walking up and down stairs could be so difficult? You rocked it.";
		unifiedAchievements[7].ID = "Achievement7";
		unifiedAchievements[7].Name = "Tired yet?";
		unifiedAchievements[7].Desc = "Obviously not you! You made it passed the tires.";
		unifiedAchievements[8].ID = "Achievement8";
		unifiedAchievements[8].Name = "Finish";
		unifiedAchievements[8].Desc = "Crossed the finish line. There isn't an obstacle you can't clumsily qwop across.";
		
		// All nine are one-shot (non-incremental). Reports here send 100 to mark them complete.
		unifiedAchievements[0].PercentCompletedAtValue = 0;
		unifiedAchievements[1].PercentCompletedAtValue = 0;
		unifiedAchievements[2].PercentCompletedAtValue = 0;
		unifiedAchievements[3].PercentCompletedAtValue = 0;
		unifiedAchievements[4].PercentCompletedAtValue = 0;
		unifiedAchievements[5].PercentCompletedAtValue = 0;
		unifiedAchievements[6].PercentCompletedAtValue = 0;
		unifiedAchievements[7].PercentCompletedAtValue = 0;
		unifiedAchievements[8].PercentCompletedAtValue = 0;
		
		unifiedAchievements[0].IsIncremental = false;
		unifiedAchievements[1].IsIncremental = false;
		unifiedAchievements[2].IsIncremental = false;
		unifiedAchievements[3].IsIncremental = false;
		unifiedAchievements[4].IsIncremental = false;
		unifiedAchievements[5].IsIncremental = false;
		unifiedAchievements[6].IsIncremental = false;
		unifiedAchievements[7].IsIncremental = false;
		unifiedAchievements[8].IsIncremental = false;
		
		unifiedAchievements[0].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_0_ID";
		unifiedAchievements[1].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_1_ID";
		unifiedAchievements[2].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_2_ID";
		unifiedAchievements[3].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_3_ID";
		unifiedAchievements[4].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_4_ID";
		unifiedAchievements[5].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_5_ID";
		unifiedAchievements[6].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_6_ID";
		unifiedAchievements[7].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_7_ID";
		unifiedAchievements[8].Android_GooglePlay_ID = "GOOGLE_PLAY_ACHIEVEMENT_8_ID";

		myScoreDesc = new Reign.ScoreDesc();
		myScoreDesc.AchievementDescs = unifiedAchievements;
		myScoreDesc.LeaderboardDescs = unifiedLeaderboards;
		myScoreDesc.Android_ScoreAPI = Reign.ScoreAPIs.Auto;
		myScoreDesc.Android_GooglePlay_DisableUsernameRetrieval = false;
		
		// To avoid having the game loading twice, we can't init results until we know for sure the person can use it
		if(hasScoreDescInitializedEver == 1)
			Reign.ScoreManager.Init(myScoreDesc, CreatedCallback);
	}

	// Achievements.
    private void ReportAchievement0()
    {
        ReportAchievements("Achievement0", 100.0f);
    }

	// Achievements.
    private void SetAchievement8()
    {
        // Only arms the achievement; ReportAchievement8 sends it on the next restart and then
        // clears the flag, so one win is reported once.
        reportAchievement8 = true;
    }

    private void ReportAchievement8()
    {
        if(reportAchievement8)
        {
            ReportAchievements("Achievement8", 100.0f);
            reportAchievement8 = false;
        }
    }
	
	// Reports.
	private void ReportScore()
	{
		// Without authentication nothing is sent or queued. The score is the DistanceTravelled of
		// the Whale-tagged SpermWhale.
		if(Reign.ScoreManager.IsAuthenticated)
		{
			SpermWhale trousers = GameObject.FindGameObjectWithTag("Whale").GetComponent<SpermWhale>();
			Reign.ScoreManager.ReportScore(leaderboardName, trousers.DistanceTravelled, ReportScoreCallback);
		}
	}
	
	/// <summary>
	/// Public entry for any achievement ID. Like ReportScore, it silently does nothing until the
	/// player is signed in.
	/// </summary>
	public void ReportAchievements(string id, float percentComplete)
	{
		if(Reign.ScoreManager.IsAuthenticated)
		{
			Reign.ScoreManager.ReportAchievement(id, percentComplete, ReportAchievementCallback);
		}
	}
	
	// Leaderboard.
	public void ShowLeaderboard()
	{
		// If signed in, the page opens at once. Otherwise Init leads to authentication, a score
		// report and then the page.
		if(Reign.ScoreManager.IsAuthenticated)
		{
			Reign.ScoreManager.ShowNativeScoresPage(leaderboardName, ShowNativePageCallback);
		}
		else
		{
			// We have to initialize most aspects of Reign!
			Reign.ScoreManager.Init(myScoreDesc, CreatedCallbackShowLeaderboard);
		}
	}
	
	// Achievments.
	public void ShowAchievements()
	{
		if(Reign.ScoreManager.IsAuthenticated)
		{
			Reign.ScoreManager.ShowNativeAchievementsPage(ShowNativePageCallback);
		}
		else
		{
			// We have to initialize most aspects of Reign!
			Reign.ScoreManager.Init(myScoreDesc, CreatedCallbackShowAchievement);
		}
	}
	
	// Created Score API Callbacks.
	private void CreatedCallback(bool success, string errorMessage)
	{
		// Used only by the launch-time Init in Start. Its sign-in result is just logged, and the
		// PlayerPrefs flag is left as is.
		if (!success)
		{
			Debug.Log (errorMessage);
		}
		else
		{
			Reign.ScoreManager.Authenticate(AuthenticateCallback);
		}
	}
	
	private void CreatedCallbackShowLeaderboard(bool success, string errorMessage)
	{
		if (!success)
		{
			Debug.Log (errorMessage);
		}
		else
		{
			Reign.ScoreManager.Authenticate(AuthenticateCallbackShowLeaderboard);
		}
	}
	
	private void CreatedCallbackShowAchievement(bool success, string errorMessage)
	{
		if (!success)
		{
			Debug.Log (errorMessage);
		}
		else
		{
			Reign.ScoreManager.Authenticate(AuthenticateCallbackShowAchievement);
		}
	}
	
	// Authentication Callbacks.
	private void AuthenticateCallback(bool succeeded, string errorMessage)
	{
		Debug.Log("Authenticated: " + succeeded);
		// A failed sign-in may come without a message, so only a present message is logged as an
		// error.
		if(!succeeded && errorMessage != null)
		{
			Debug.LogError(errorMessage);
		}
	}
	
	private void AuthenticateCallbackShowLeaderboard(bool succeeded, string errorMessage)
	{
		Debug.Log("Authenticated: " + succeeded);
		if(!succeeded && errorMessage != null)
		{
			Debug.LogError(errorMessage);
		}
		
		// A successful sign-in records the flag and pushes the current distance before the page
		// opens, so the board includes this run.
		if (succeeded)
		{	
			// Lets later launches initialise Reign in Start without waiting for a button press.
			PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
			
			SpermWhale trousers = GameObject.FindGameObjectWithTag("Whale").GetComponent<SpermWhale>();
			Reign.ScoreManager.ReportScore(leaderboardName, trousers.DistanceTravelled, ReportScoreCallbackShowLeaderboard);
		}
	}
	
	private void AuthenticateCallbackShowAchievement(bool succeeded, string errorMessage)
	{
		Debug.Log("Authenticated: " + succeeded);
		if(!succeeded && errorMessage != null)
		{
			Debug.LogError(errorMessage);
		}
		
		// A successful sign-in records the flag and opens the page.
		if (succeeded)
		{
			PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
			Reign.ScoreManager.ShowNativeAchievementsPage(ShowNativePageCallback);
		}
	}
	
	// Report Score Callbacks.
	private void ReportScoreCallback(bool succeeded, string errorMessage)
	{
		Debug.Log("Report Score Done: " + succeeded);
		if(!succeeded)
		{
			Debug.LogError(errorMessage);
		}
	}
	
	private void ReportScoreCallbackShowLeaderboard(bool succeeded, string errorMessage)
	{
		Debug.Log("Report Score Done: " + succeeded);
		if(!succeeded)
		{
			Debug.LogError(errorMessage);
		}
		else
		{	
			// The leaderboard opens only after the score report succeeds; a failed report logs an
			// error and shows no page.
			Reign.ScoreManager.ShowNativeScoresPage(leaderboardName, ShowNativePageCallback);
		}
	}
	
	// Achievements Callbacks.
	private void RequestAchievementsCallback(Reign.Achievement[] achievements, bool succeeded, string errorMessage)
	{
		// Logs how many achievements came back, or the error when the request fails.
		if(succeeded)
		{
			Debug.Log("Got Achievement count: "+achievements.Length);
		}
		else
		{
			string log = "Request Achievements Error: "+errorMessage;
			Debug.LogError(log);
		}
	}
	
	private void ReportAchievementCallback(bool succeeded, string errorMessage)
	{
		Debug.Log("Report Achievement Done: "+succeeded);
		if(!succeeded)
		{
			Debug.LogError(errorMessage);
		}
	}
	
	// Generic Callbacks.
	private void ShowNativePageCallback(bool succeeded, string errorMessage)
	{
		// Shared by every page-opening call; it only logs the outcome.
		Debug.Log("Show Native Page: "+succeeded);
		if(!succeeded)
		{
			Debug.LogError(errorMessage);
		}
	}
}
