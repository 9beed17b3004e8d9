/*
 * Chooses which achievement and leaderboard configurator objects are active for the build type,
 * then on Android asks once for the write permission and starts authentication. The asked flag is
 * saved, so later launches skip the request.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmandaConfigurator : MonoBehaviour
{
    public GameObject achievementsConfiguratorAndroidRelease;
    public GameObject achievementsConfiguratorAndroidDebug;
    public GameObject achievementsConfiguratorIOS;
    public GameObject leaderboardsConfiguratorAndroidRelease;
    public GameObject leaderboardsConfiguratorAndroidDebug;
    public GameObject leaderboardsConfiguratorIOS;

    [Header("Android")]
    public bool askWritePermissionInLoad = true;

    /* Lifecycle */
    void Awake()
    {
    }

    public void Authenticate()
    {
    }

    /// <summary>
    /// Debug builds enable the Android debug configurators and other builds the Android release
    /// ones; the iOS objects are switched off in both cases. All six references must be assigned in
    /// the inspector.
    /// </summary>
    void Start()
    {
        if (Debug.isDebugBuild)
        {
            achievementsConfiguratorIOS.SetActive(false);
            achievementsConfiguratorAndroidDebug.SetActive(true);
            achievementsConfiguratorAndroidRelease.SetActive(false);
            leaderboardsConfiguratorIOS.SetActive(false);
            leaderboardsConfiguratorAndroidDebug.SetActive(true);
            leaderboardsConfiguratorAndroidRelease.SetActive(false);
        }
        else
        {
            achievementsConfiguratorIOS.SetActive(false);
            achievementsConfiguratorAndroidDebug.SetActive(false);
            achievementsConfiguratorAndroidRelease.SetActive(true);
            leaderboardsConfiguratorIOS.SetActive(false);
            leaderboardsConfiguratorAndroidDebug.SetActive(false);
            leaderboardsConfiguratorAndroidRelease.SetActive(true);
        }

        // The flag is stored and saved right after asking, whatever the user answers, so the
        // prompt appears at most once unless the saved data is cleared.
        if (Application.platform == RuntimePlatform.Android && askWritePermissionInLoad && !SaveData.Instance.HasAskedForWritePermission)
        {
            Amanda.AskWritePermission();
            SaveData.Instance.HasAskedForWritePermission = true;
            SaveData.Instance.Save();
        }
        Amanda.authenticate();
    }

    void onLoadDescriptions(UnityEngine.SocialPlatforms.IAchievementDescription[] obj)
    {
        Log.D(obj.ToString());
    }
}
