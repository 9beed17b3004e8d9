/*
 * Wraps calls into Java classes on the Android side, found by the class-name strings below. The
 * calls cover leaderboards, achievements, a timed reward with notifications, sharing, email,
 * rating, storage paths and the write permission. Each wrapper builds a new AndroidJavaClass and
 * calls one static method, passing the current activity from GetAndroidActivity where the Java
 * side takes one. Reward times come back as epoch milliseconds and become UTC DateTime values,
 * which canCollectReward and getCountDownToReward compare with the clock. The game-flow hooks at
 * the end log the event and use static per-session counters to decide whether the caller's
 * continuation goes through the ads manager or runs at once.
 */
using System.Collections;
using System;
using UnityEngine;

public class Amanda
{
    /// <summary>
    /// Continuation passed to the flow hooks; it is either invoked directly or handed to
    /// AdsManager.ShowInterstitial.
    /// </summary>
    public delegate void doActionAfterThis();
    /// <summary>
    /// Fully qualified Java class names given to AndroidJavaClass; classname serves the leaderboard
    /// and achievement calls, the others serve the utility, sharing, permission and reward calls.
    /// </summary>
    private static string classname = "com.rentevio.amanda.gps.GooglePlayGames";
    private static string classAmandaUtils = "com.rentevio.amanda.share.Utils";
    private static string classAmandaSimpleShare = "com.rentevio.amanda.share.SimpleShare";
    private static string classAmandaInstagramShare = "com.rentevio.amanda.share.InstagramShare";
    private static string classAmandaPermissions = "com.rentevio.amanda.permissions.PermissionManager";
    private static string classAmandaReward = "com.rentevio.amanda.reward.RewardsManager";
    /// <summary>
    /// Flipped each time OnRoundEnd reaches an ad turn in either scene group, so both groups share
    /// one alternation.
    /// </summary>
    private static bool showVideo = false;
    /// <summary>
    /// Scene names that OnRoundEnd matches against Application.loadedLevelName; these running
    /// scenes reach an ad turn every third round end.
    /// </summary>
    static ArrayList runningScenes = new ArrayList
    {
        ScenesNames.Sprint100,
        ScenesNames.Sprint400,
        ScenesNames.Hurdling110
    };
    /// <summary>
    /// Jumping and throwing scenes reach an ad turn every fourth round end instead.
    /// </summary>
    static ArrayList JumpingThrowingScenes = new ArrayList {
        ScenesNames.LongJump,
        ScenesNames.Hammer,
        ScenesNames.Javaline
    };
    /// <summary>
    /// Round-end counters, one per scene group; being static, they carry across scene loads for the
    /// whole session and go back to zero only on an ad turn or a relaunch.
    /// </summary>
    static int countAdsRunning = 0;
    static int countAdsThrowing = 0;

    /// <summary>
    /// Gives the same answer as HasWritePermission, under a second name.
    /// </summary>
    public static bool hasPermissionToWrite()
    {
        return HasWritePermission();
    }

    /// <summary>
    /// True only when the clock is strictly past the next reward time; at exactly that instant the
    /// result is still false. Each call asks the Java side afresh.
    /// </summary>
    public static bool canCollectReward()
    {
        DateTime dateTime = Amanda.GetTimeNextReward();
        string empty = string.Empty;
        if (DateTime.UtcNow.CompareTo(dateTime) > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns "00:00:00" once the reward time has passed; otherwise the remaining time is
    /// formatted by TimeUtils, e.g. 1 h 5 min left hands the formatter a span of 1 h 5 min.
    /// </summary>
    public static string getCountDownToReward()
    {
        DateTime dateTime = Amanda.GetTimeNextReward();
        string empty = string.Empty;
        if (DateTime.UtcNow.CompareTo(dateTime) > 0)
        {
            empty = "00:00:00";
        }
        else
        {
            TimeSpan timer = dateTime - DateTime.UtcNow;
            empty = TimeUtils.FormatTimeSpanToHHMMSS(timer);
        }
        return empty;
    }

    public static void authenticate()
    {
    }

    private static void onAuthentication(bool success)
    {
        Log.D("onAuthentication: " + success);
    }

    private static void onReportScore(bool success)
    {
        Log.D("onReportScore: " + success);
    }

    /// <summary>
    /// The Java method takes the value before the leaderboard id, the reverse of this method's
    /// parameter order.
    /// </summary>
    public static void SubmitScoreToLeaderboard(string leaderboardID, int value)
    {
        Log.D("SubmitScoreToLeaderboard: " + leaderboardID + " -> " + value);
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("SubmitScoreToLeaderboard", value, leaderboardID);
    }

    public static void DisplayAllLeaderboards()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("DisplayAllLeaderboards");
    }

    public static void DisplayLeaderboard(string leaderboardID)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("DisplayLeaderboard", leaderboardID);
    }

    public static void UnlockAchievement(string achievementID)
    {
        Log.D("UnlockAchievement : " + achievementID);
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("UnlockAchievement", achievementID);
    }

    public static void IncrementAchievement(string achievementID)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("IncrementAchievement", achievementID);
    }

    public static void DisplayAchievements()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classname);
        AmandaClass.CallStatic("DisplayAchievements");
    }

    /// <summary>
    /// The Java init receives the activity, a fixed true and a null first, then the texts and
    /// numbers in the order given, with RewardAutoConsumable sent as 1 or 0 rather than a bool.
    /// </summary>
    public static void InitReward(string NotificationBody, string NotificationPreview, string NotificationTittle, string CurrencyName, string PopupBody, string PopupButtonText, string PopupTittle, int HourToShowFrom, int HourToShowTo, int MaxReward, int MinReward, bool Sound, bool Vibrate, int HoursBetweenRewards, int DisableRewardAfterThisAmountOfTries, int DaysInactiveToReEnableRewardNotification, int DisableRewardNotificationAfterDays, bool RewardAutoConsumable)
    {
        Log.D("Init Reward");
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        AmandaClass.CallStatic("init", Amanda.GetAndroidActivity(), true, null, NotificationBody,
                               NotificationPreview, NotificationTittle, CurrencyName,
                               PopupBody, PopupButtonText, PopupTittle, HourToShowFrom, HourToShowTo,
                               MaxReward, MinReward, Sound, Vibrate, HoursBetweenRewards,
                               DisableRewardAfterThisAmountOfTries, DaysInactiveToReEnableRewardNotification,
                               DisableRewardNotificationAfterDays, RewardAutoConsumable ? 1 : 0);
    }

    public static bool isRewardNotificationEnabled()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        bool enabled = AmandaClass.CallStatic<bool>("isNotificationEnabled", Amanda.GetAndroidActivity());
        return enabled;
    }

    /// <summary>
    /// Returns whatever bool the Java side reports after the change.
    /// </summary>
    public static bool setShowRewardNotification(bool show)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        bool enabled = AmandaClass.CallStatic<bool>("setShowNotification", Amanda.GetAndroidActivity(), show);
        return enabled;
    }

    /// <summary>
    /// Treats the returned long as milliseconds since the Unix epoch and tags the result as UTC;
    /// e.g. 3,600,000 becomes one hour after the epoch. GetTimeNextReward and ConsumeReward convert
    /// the same way.
    /// </summary>
    public static DateTime ResetReward()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        long epoch = AmandaClass.CallStatic<long>("ResetReward", Amanda.GetAndroidActivity(), true);
        System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds(epoch);
        DateTime timeNextReward = new DateTime((new DateTime(1970, 1, 1) + timeSpan).Ticks, System.DateTimeKind.Utc);
        return timeNextReward;
    }

    /// <summary>
    /// Source of the time that canCollectReward and getCountDownToReward compare against; nothing
    /// is cached, so each of those calls reaches the Java side.
    /// </summary>
    public static DateTime GetTimeNextReward()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        long epoch = AmandaClass.CallStatic<long>("GetTimeNextReward", Amanda.GetAndroidActivity(), true);
        System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds(epoch);
        DateTime timeNextReward = new DateTime((new DateTime(1970, 1, 1) + timeSpan).Ticks, System.DateTimeKind.Utc);
        return timeNextReward;
    }

    public static DateTime ConsumeReward()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        long epoch = AmandaClass.CallStatic<long>("ConsumeReward", Amanda.GetAndroidActivity(), true);
        System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds(epoch);
        DateTime timeNextReward = new DateTime((new DateTime(1970, 1, 1) + timeSpan).Ticks, System.DateTimeKind.Utc);
        return timeNextReward;
    }

    public static bool GameOpenFromRewardNotification()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        bool enabled = AmandaClass.CallStatic<bool>("GameOpenFromRewardNotification", Amanda.GetAndroidActivity());
        return enabled;
    }

    public static int GetCoinsEarned()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        int enabled = AmandaClass.CallStatic<int>("GetCoinsEarned", Amanda.GetAndroidActivity());
        return enabled;
    }

    /// <summary>
    /// Shorter overload that passes only the activity, a fixed true and null, with none of the
    /// texts or limits.
    /// </summary>
    public static void InitReward()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaReward);
        AmandaClass.CallStatic("init", Amanda.GetAndroidActivity(), true, null);
    }

    public static void SendEmail(string emailTo, string subject, string body)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaUtils);
        AmandaClass.CallStatic("SendEmail", Amanda.GetAndroidActivity(), emailTo, subject, body);
    }

    public static void RateApp()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaUtils);
        AmandaClass.CallStatic("RateApp", Amanda.GetAndroidActivity());
    }

    public static void ResetBadgeNumber()
    {
    }

    /// <summary>
    /// Outside Android both path getters return Application.persistentDataPath without touching any
    /// Java class; the other wrappers here do not check the platform.
    /// </summary>
    public static string GetExternalSDPath()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return	Application.persistentDataPath;
        }
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaUtils);
        string path = AmandaClass.CallStatic<string>("GetExternalSDPath");
        return path;
    }

    public static string GetFolderToWrite()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return Application.persistentDataPath;
        }
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaUtils);
        // Unlike GetExternalSDPath, this Java call also receives the current activity.
        string path = AmandaClass.CallStatic<string>("GetFolderToWrite", Amanda.GetAndroidActivity());
        return path;
    }

    public static void SimpleShareTextNative(string tittle, string text)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaSimpleShare);
        AmandaClass.CallStatic("SimpleShareTextNative", tittle, text, Amanda.GetAndroidActivity());
    }

    public static void SimpleShareDataImageNative(string pathToScreenshot, string tittle, string text)
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaSimpleShare);
        AmandaClass.CallStatic("SimpleShareDataImageNative", pathToScreenshot, tittle, text, Amanda.GetAndroidActivity());
    }

    public static bool IsAndroidSixOrAbove()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaUtils);
        return AmandaClass.CallStatic<bool>("IsAndroidSixOrAbove");
    }

    public static bool HasWritePermission()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaPermissions);
        return AmandaClass.CallStatic<bool>("HasWriteExternalPermission", GetAndroidActivity());
    }

    /// <summary>
    /// The bool returned by the Java call is discarded, so this method reports nothing about the
    /// outcome.
    /// </summary>
    public static void AskWritePermission()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass(classAmandaPermissions);
        AmandaClass.CallStatic<bool>("AskForWriteExternalPermission", GetAndroidActivity());
    }

    /// <summary>
    /// Each wrapper that needs a context calls this, so each such call does two Java lookups: the
    /// activity class and its static GetActivity.
    /// </summary>
    private static AndroidJavaObject GetAndroidActivity()
    {
        AndroidJavaClass AmandaClass = new AndroidJavaClass("com.rentevio.amanda.gps.GooglePlayGamesActivity");
        AndroidJavaObject currentActivity = AmandaClass.CallStatic<AndroidJavaObject>("GetActivity");
        
        return currentActivity;
    }

    /// <summary>
    /// Asks the ads manager to load both video kinds before showing the scene's banner, and returns
    /// whether a banner was shown.
    /// </summary>
    public static bool ShowBannerInScene(string sceneName)
    {
        AdsManager.Instance.LoadRewardedVideo();
        AdsManager.Instance.LoadVideo();

        bool showedAd = AdsManager.Instance.ShowBanner(sceneName);
        return showedAd;
    }

    /// <summary>
    /// The callback runs here only when ShowInterstitial returns false; otherwise it is left with
    /// the ads manager, so this method never invokes it twice.
    /// </summary>
    public static void OnExit(doActionAfterThis callback)
    {
        Log.D("Event: OnExit");
        if (!AdsManager.Instance.ShowInterstitial(callback))
            callback();
    }

    /// <summary>
    /// Only logs and continues at once; no ad is involved, and the same holds for OnRoundBegin.
    /// </summary>
    public static void OnAwardsExit(int pos, doActionAfterThis callback)
    {
        Log.D("Event: onAwardsExit (" + pos + ") " + Application.loadedLevelName);
        callback();
    }

    public static void OnRoundBegin(int roundNumber, doActionAfterThis callback)
    {
        Log.D("Event: OnRoundBegin " + roundNumber);
        callback();
    }

    /// <summary>
    /// Counts round ends per scene group; e.g. three 100 m round ends give counts 1, 2, 3, and the
    /// third offers an interstitial, resets the count to 0 and flips showVideo. Scenes in neither
    /// list skip counting.
    /// </summary>
    public static void OnRoundEnd(int roundNumber, int pos, doActionAfterThis callback)
    {
        Log.D("Event: onRoundEnd (" + pos + ") " + Application.loadedLevelName +" - Round: "+ roundNumber);
        if (runningScenes.Contains(Application.loadedLevelName)) {
            countAdsRunning++;
            if (countAdsRunning >= 3) {
                if (showVideo) {
                    // If no interstitial is shown, the game continues right away; otherwise the
                    // callback stays with ShowInterstitial.
                    if (!AdsManager.Instance.ShowInterstitial(callback))
                        callback();
                    Log.D("AdsManager: Showing a video onRoundEnd()");
                } else {
                    if (!AdsManager.Instance.ShowInterstitial(callback))
                        callback();
                    Log.D("AdsManager: Showing an interstitial onRoundEnd()");
                }
                // Reset and flip before returning; the early return keeps the final callback()
                // below from running a second time.
                countAdsRunning = 0;
                showVideo = !showVideo;
                return;
            }
        } else if (JumpingThrowingScenes.Contains(Application.loadedLevelName)) {
            countAdsThrowing++;
            if (countAdsThrowing >= 4) {
                if (showVideo) {
                    if (!AdsManager.Instance.ShowInterstitial(callback))
                        callback();
                    Log.D("AdsManager: Showing a video onRoundEnd()");
                } else {
                    if (!AdsManager.Instance.ShowInterstitial(callback))
                        callback();
                    Log.D("AdsManager: Showing an interstitial onRoundEnd()");
                }
                countAdsThrowing = 0;
                showVideo = !showVideo;
                return;
            }
        }
        // Reached when no ad turn occurs, including in scenes that are in neither list.
        callback();
    }

    /// <summary>
    /// Assumes each DisciplinesEnumerator value sits one below the matching GameMode value; e.g. a
    /// mode with value 3 maps to discipline 2, and a mode with value 0 would give -1.
    /// </summary>
    public static DisciplinesEnumerator convertGameModeTo (GameMaster.GameMode gamemode) {
        return (DisciplinesEnumerator)((int)gamemode - 1);
    }
}
