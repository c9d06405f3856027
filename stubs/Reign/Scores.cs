// Stand-in for the Reign plug-in's sign-in, leaderboards and achievements, written from the
// game's calls: Init and Authenticate succeed for a local player, reported scores and
// achievements are kept, and the native pages print them.
using System;
using System.Collections.Generic;

namespace Reign
{
	public enum ScoreAPIs { Auto }

	public enum LeaderboardSortOrders { MaxIsBest }

	public enum LeaderbaordScoreFormats { FloatingPoint }

	public delegate void ScoreCallbackMethod(bool succeeded, string errorMessage);

	public class LeaderboardDesc
	{
		public LeaderboardSortOrders SortOrder;
		public LeaderbaordScoreFormats ScoreFormat;
		public int ScoreFormat_DecimalPlaces;
		public string ID, Desc, Android_GooglePlay_ID, Android_GameCircle_ID;
	}

	public class AchievementDesc
	{
		public string ID, Name, Desc, Android_GooglePlay_ID;
		public int PercentCompletedAtValue;
		public bool IsIncremental;
	}

	public class Achievement { }

	public class ScoreDesc
	{
		public AchievementDesc[] AchievementDescs;
		public LeaderboardDesc[] LeaderboardDescs;
		public ScoreAPIs Android_ScoreAPI;
		public bool Android_GooglePlay_DisableUsernameRetrieval;
	}

	public static class ScoreManager
	{
		private static ScoreDesc desc;

		public static bool IsAuthenticated { get; private set; }

		// Each leaderboard's best score, and each achievement's percent, as reported.
		public static readonly Dictionary<string, float> Scores = new Dictionary<string, float>();
		public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();

		public static void Init(ScoreDesc desc, ScoreCallbackMethod callback)
		{
			ScoreManager.desc = desc;
			callback(true, null);
		}

		/// <summary>
		/// Succeeds at once with no sign-in, where a real service may fail or be cancelled.
		/// </summary>
		public static void Authenticate(ScoreCallbackMethod callback)
		{
			IsAuthenticated = true;
			callback(true, null);
		}

		public static void ReportScore(string leaderboardID, float score, ScoreCallbackMethod callback)
		{
			float best;
			// The higher score always wins, whatever the board's SortOrder says.
			if (!Scores.TryGetValue(leaderboardID, out best) || score > best)
				Scores[leaderboardID] = score;
			callback(true, null);
		}

		public static void ReportAchievement(string achievementID, float percentComplete, ScoreCallbackMethod callback)
		{
			Achievements[achievementID] = percentComplete;
			callback(true, null);
		}

		public static void ShowNativeScoresPage(string leaderboardID, ScoreCallbackMethod callback)
		{
			float best;
			Console.WriteLine("[Leaderboard " + leaderboardID + "] " + (Scores.TryGetValue(leaderboardID, out best) ? best.ToString("0.00") : "no score"));
			callback(true, null);
		}

		public static void ShowNativeAchievementsPage(ScoreCallbackMethod callback)
		{
			foreach (AchievementDesc a in desc.AchievementDescs)
			{
				float percent;
				Achievements.TryGetValue(a.ID, out percent);
				Console.WriteLine("[Achievement] " + a.Name + ": " + percent + "%");
			}
			callback(true, null);
		}

		// The host's part: signed out, nothing kept.
		public static void Reset()
		{
			desc = null;
			IsAuthenticated = false;
			Scores.Clear();
			Achievements.Clear();
		}
	}
}
