// Stand-in for the Google Play Games plugin (GooglePlayGames): sign-in fails; scores, achievement
// progress and the leaderboard/achievement screens are only recorded in PlayGamesPlatform.calls (and printed),
// and each report answers false (not signed in). src/GooglePlayGames holds the plugin's interfaces.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		/// <summary>What the game asked of Play Games, e.g. "ReportScore <board> <score>", for a test to read.</summary>
		public static readonly List<string> calls = new List<string>();
		static PlayGamesPlatform s_instance;
		public static PlayGamesPlatform Instance { get { return s_instance ?? (s_instance = new PlayGamesPlatform()); } }
		public static PlayGamesPlatform Activate() { return Instance; }

		public void Authenticate(Action<bool> callback) { UnityEngine.StandInLog.Record(calls, "Play Games", "Authenticate"); callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { UnityEngine.StandInLog.Record(calls, "Play Games", "ReportScore " + board + " " + score); if (callback != null) callback(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { UnityEngine.StandInLog.Record(calls, "Play Games", "ReportProgress " + achievementID + " " + progress); if (callback != null) callback(false); }
		public void ShowLeaderboardUI() { UnityEngine.StandInLog.Record(calls, "Play Games", "ShowLeaderboardUI"); }
		public void ShowAchievementsUI() { UnityEngine.StandInLog.Record(calls, "Play Games", "ShowAchievementsUI"); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration { }
	public enum CommonStatusCodes { Success }
	public class PlayerStats { }
	public enum Gravity { TOP }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}
