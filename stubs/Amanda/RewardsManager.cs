// Stand-in for the Amanda library's reward timer (Java com.rentevio.amanda.reward.RewardsManager), reached through
// the Android bridge. It keeps, in a file of the data folder (Application.persistentDataPath): the next reward's
// instant (UTC), the HoursBetweenRewards given to init, and whether reward notifications are on. Times go back to
// Amanda.cs as milliseconds since 1970-01-01 UTC, as Java's clock gives them. No notification is ever posted, so
// the game is never opened from one.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace com.rentevio.amanda.reward {
	public static class RewardsManager {
		static string loadedFrom;
		static DateTime? nextUtc;
		static int hoursBetweenRewards = 24;	// until init says otherwise
		static bool notifications = true;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "amanda-reward.txt"); } }

		static void Load () {
			if (loadedFrom == FilePath) return;
			loadedFrom = FilePath;
			nextUtc = null; hoursBetweenRewards = 24; notifications = true;
			if (!File.Exists (FilePath)) return;
			string[] l = File.ReadAllLines (FilePath);
			if (l[0] != "") nextUtc = DateTime.Parse (l[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			hoursBetweenRewards = int.Parse (l[1], CultureInfo.InvariantCulture);
			notifications = bool.Parse (l[2]);
		}

		static void Save () {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (FilePath, new[] { nextUtc.HasValue ? nextUtc.Value.ToString ("o") : "",
				hoursBetweenRewards.ToString (CultureInfo.InvariantCulture), notifications.ToString () });
		}

		static long EpochMillis () {
			DateTime utc = nextUtc.HasValue ? nextUtc.Value : new DateTime (1970, 1, 1);
			return (utc.Ticks - new DateTime (1970, 1, 1).Ticks) / TimeSpan.TicksPerMillisecond;
		}

		static long Restart () {
			Load ();
			nextUtc = DateTime.Now.ToUniversalTime ().AddHours (hoursBetweenRewards);
			Save ();
			return EpochMillis ();
		}

		// The full set-up from RewardManager: the first reward comes HoursBetweenRewards after the first start.
		public static void init (AndroidJavaObject activity, bool enable, string unused, string notificationBody,
			string notificationPreview, string notificationTittle, string currencyName, string popupBody,
			string popupButtonText, string popupTittle, int hourToShowFrom, int hourToShowTo, int maxReward,
			int minReward, bool sound, bool vibrate, int hoursBetweenRewards, int disableRewardAfterThisAmountOfTries,
			int daysInactiveToReEnableRewardNotification, int disableRewardNotificationAfterDays, int rewardAutoConsumable) {
			Load ();
			RewardsManager.hoursBetweenRewards = hoursBetweenRewards;
			if (!nextUtc.HasValue) nextUtc = DateTime.Now.ToUniversalTime ().AddHours (hoursBetweenRewards);
			Save ();
		}

		public static void init (AndroidJavaObject activity, bool enable, string unused) { Load (); }

		public static bool isNotificationEnabled (AndroidJavaObject activity) { Load (); return notifications; }

		public static bool setShowNotification (AndroidJavaObject activity, bool show) {
			Load ();
			notifications = show;
			Save ();
			return notifications;
		}

		public static long ResetReward (AndroidJavaObject activity, bool b) { return Restart (); }
		public static long ConsumeReward (AndroidJavaObject activity, bool b) { return Restart (); }
		public static long GetTimeNextReward (AndroidJavaObject activity, bool b) { Load (); return EpochMillis (); }

		public static bool GameOpenFromRewardNotification (AndroidJavaObject activity) { return false; }
		public static int GetCoinsEarned (AndroidJavaObject activity) { return 0; }
	}
}
