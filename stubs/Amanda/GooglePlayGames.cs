// Stand-in for the Amanda library's Play Games classes (Java com.rentevio.amanda.gps.*), reached through the
// Android bridge (stubs/UnityEngine/AndroidJava.cs, which prints each call). No Google account here: the
// leaderboards keep each one's best score and the achievements the unlocked ids, for this run only.
using System.Collections.Generic;
using UnityEngine;

namespace com.rentevio.amanda.gps {
	public static class GooglePlayGames {
		public static readonly Dictionary<string, int> BestScores = new Dictionary<string, int> ();
		public static readonly HashSet<string> Unlocked = new HashSet<string> ();

		public static void SubmitScoreToLeaderboard (int value, string leaderboardID) {
			int best;
			if (!BestScores.TryGetValue (leaderboardID, out best) || value > best) BestScores[leaderboardID] = value;
		}
		public static void DisplayAllLeaderboards () { }
		public static void DisplayLeaderboard (string leaderboardID) { }
		public static void UnlockAchievement (string achievementID) { Unlocked.Add (achievementID); }
		public static void IncrementAchievement (string achievementID) { }
		public static void DisplayAchievements () { }
	}

	// The game's Android activity: a plain object handed back to the other Amanda calls.
	public static class GooglePlayGamesActivity {
		static readonly AndroidJavaObject activity = new AndroidJavaObject ("com.rentevio.amanda.gps.GooglePlayGamesActivity");
		public static AndroidJavaObject GetActivity () { return activity; }
	}
}
