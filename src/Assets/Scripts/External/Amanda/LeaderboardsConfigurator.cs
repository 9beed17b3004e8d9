/*
 * Keeps one persistent instance that holds the leaderboard ids and sends scores and display
 * requests to the Amanda wrappers by game mode. submitScore clamps each result to a per-discipline
 * limit before sending. The open methods map a mode to its id and fall back to the 100 m board.
 */
using UnityEngine;

public class LeaderboardsConfigurator : MonoBehaviour
{

    /// <summary>
    /// Time limits are floors, so lower values are raised to them; distance limits are ceilings, so
    /// higher values are cut to them. Pole vault and the general board have no limit.
    /// </summary>
    private int Sprint100BestTimeLimit = 6000;
    private int Sprint400BestTimeLimit = 24000;
    private int SprintHurdles110BestTimeLimit = 7000;
    private int JavelinBestDistanceLimit = 16000;
    private int HammerBestDistanceLimit = 12000;
    private int LongJumpBestDistanceLimit = 15000;
    /// <summary>
    /// Set by the first instance to be enabled; any later copy destroys its own GameObject.
    /// </summary>
    public static LeaderboardsConfigurator Instance;
    /// <summary>
    /// Leaderboard ids set in the inspector; an empty id is passed to the Java side unchanged.
    /// </summary>
    public string sprint100Key;
    public string sprint400Key;
    public string hurdling110Key;
    public string hammerKey;
    public string longJumpKey;
    public string javelinKey;
    public string poleVaultKey;
    public string generalKey;

    /// <summary>
    /// Backing field for HasShareScoreRecently; both are public, so a write through either changes
    /// the same state. Nothing in this class reads it.
    /// </summary>
    public bool hasShareScoreRecently;

    public bool HasShareScoreRecently
    {
        get {
            return hasShareScoreRecently;
        }
        set {
            hasShareScoreRecently = value;
        }
    }

    /// <summary>
    /// Because this runs in OnEnable, the check repeats every time the object is enabled; the kept
    /// instance passes through because Instance already equals this.
    /// </summary>
    public void OnEnable()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        } else if (Instance != this)
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// Sent to the general board with no clamping.
    /// </summary>
    public void submitTotalScore(int value)
    {
        Log.D("Submit Score for general leaderboard:");
        Amanda.SubmitScoreToLeaderboard(generalKey, value);
    }

    /// <summary>
    /// Clamps to the limits above and submits to the mode's board; e.g. a hammer value of 12500 is
    /// sent as 12000, and a 100 m value of 5800 as 6000. A mode without a case submits nothing.
    /// </summary>
    public void submitScore(GameMaster.GameMode mode, int value)
    {
        Log.W("submiting score: " + mode + value);
        switch (mode) {
            case GameMaster.GameMode.hammerThrow:
                if (value > HammerBestDistanceLimit)
                {
                    value = HammerBestDistanceLimit;
                }
                Amanda.SubmitScoreToLeaderboard(hammerKey, value);
                break;
            case GameMaster.GameMode.javelinThrow:
                if (value > JavelinBestDistanceLimit)
                {
                    value = JavelinBestDistanceLimit;
                }
                Amanda.SubmitScoreToLeaderboard(javelinKey, value);
            break;
            case GameMaster.GameMode.hurdling110:
                // For the timed events the comparison is reversed, so values below the limit are
                // raised.
                if (value < SprintHurdles110BestTimeLimit)
                {
                    value = SprintHurdles110BestTimeLimit;
                }
                Amanda.SubmitScoreToLeaderboard(hurdling110Key, value);
                break;
            case GameMaster.GameMode.sprint100:
                if (value < Sprint100BestTimeLimit)
                {
                    value = Sprint100BestTimeLimit;
                }
                Amanda.SubmitScoreToLeaderboard(sprint100Key, value);
                break;
            case GameMaster.GameMode.sprint400:
                if (value < Sprint400BestTimeLimit)
                {
                    value = Sprint400BestTimeLimit;
                }
                Amanda.SubmitScoreToLeaderboard(sprint400Key, value);
                break;
            case GameMaster.GameMode.longJump:
                if (value > LongJumpBestDistanceLimit)
                {
                    value = LongJumpBestDistanceLimit;
                }
                Amanda.SubmitScoreToLeaderboard(longJumpKey, value);
                break;
            // No limit applies to pole vault.
            case GameMaster.GameMode.poleVault:
                Amanda.SubmitScoreToLeaderboard(poleVaultKey, value);
                break;
            default:
                // Nothing
                break;
        }
    }

    /// <summary>
    /// Uses the game mode stored on the awards scene manager.
    /// </summary>
    public void openLeadboardsInAwardsScene()
    {
        openLeadboards(AwardsSceneManager.gameMode);
    }

    /// <summary>
    /// Plays the button sound, then shows the board for the given mode; any mode without a case
    /// opens the 100 m board.
    /// </summary>
    public void openLeadboards(GameMaster.GameMode gameMode)
    {
        SoundManager.Instance.playButtonSFXAsync();
        Log.W("Open leaderboard for:" + gameMode.ToString());
        switch (gameMode) 
		{
            case GameMaster.GameMode.hammerThrow:
                Amanda.DisplayLeaderboard(hammerKey);
                break;
            case GameMaster.GameMode.javelinThrow:
                Amanda.DisplayLeaderboard(javelinKey);
                break;
            case GameMaster.GameMode.hurdling110:
                Amanda.DisplayLeaderboard(hurdling110Key);
                break;
            case GameMaster.GameMode.sprint100:
                Amanda.DisplayLeaderboard(sprint100Key);
                break;
            case GameMaster.GameMode.sprint400:
                Amanda.DisplayLeaderboard(sprint400Key);
                break;
            case GameMaster.GameMode.longJump:
                Amanda.DisplayLeaderboard(longJumpKey);
                break;
            case GameMaster.GameMode.poleVault:
                Amanda.DisplayLeaderboard(poleVaultKey);
                break;
            default:
                Amanda.DisplayLeaderboard(sprint100Key);
                break;
        }
    }

    /// <summary>
    /// Like the overload above, but reads the current mode only while a GameMaster instance exists,
    /// and otherwise uses the 100 m board.
    /// </summary>
    public void openLeadboards()
	{
        SoundManager.Instance.playButtonSFXAsync();
        GameMaster.GameMode gameMode = GameMaster.GameMode.sprint100;
		if (GameMaster.instance != null)
		{
			gameMode = GameMaster.CurrentGameMode;
		}
        Log.W("Open leaderboard for:" + gameMode.ToString());
        switch (gameMode) 
		{
            case GameMaster.GameMode.hammerThrow:
                Amanda.DisplayLeaderboard(hammerKey);
                break;
            case GameMaster.GameMode.javelinThrow:
                Amanda.DisplayLeaderboard(javelinKey);
                break;
            case GameMaster.GameMode.hurdling110:
                Amanda.DisplayLeaderboard(hurdling110Key);
                break;
            case GameMaster.GameMode.sprint100:
                Amanda.DisplayLeaderboard(sprint100Key);
                break;
            case GameMaster.GameMode.sprint400:
                Amanda.DisplayLeaderboard(sprint400Key);
                break;
            case GameMaster.GameMode.longJump:
                Amanda.DisplayLeaderboard(longJumpKey);
                break;
            case GameMaster.GameMode.poleVault:
                Amanda.DisplayLeaderboard(poleVaultKey);
                break;
            default:
                Amanda.DisplayLeaderboard(sprint100Key);
                break;
        }
    }

    /// <summary>
    /// Unlike the two openLeadboards methods, this one and the two below play no button sound.
    /// </summary>
    public void open100mtsLeadboards()
	{
        Log.W("Open leaderboard for:" + sprint100Key);
        Amanda.DisplayLeaderboard(sprint100Key);
    }

    public void openAllLeadboards()
	{
        Log.W("Open all leaderboards");
        Amanda.DisplayAllLeaderboards();
    }

    public void openGeneralLeadboard()
	{
        Log.W("Open General leaderboard");
        Amanda.DisplayLeaderboard(generalKey);
    }
}
