/*
 * Prepares the share message for a result and picks one of three banners. "First mark" shows when
 * the player has never shared, "new record" when the value matches or beats the saved best, and a
 * good-job text otherwise. Both screenshot methods hide the buttons during capture: one only
 * restores them afterwards, while the other restores them and shares at once. Sharing saves data,
 * sends the last screenshot when write permission exists or plain text otherwise, then closes the
 * panel. canShowShare decides whether the panel should appear, using the saved best and a margin
 * around the mode's Olympic record.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanelMaster : MonoBehaviour {

    public Image bg;
    
    public GameObject goodJobMessage;
    public GameObject newRecordMessage;
    public GameObject firstMarkMessage;

    public float valueReached;
    public bool isRunningEvent;
    public DisciplinesEnumerator discipline;
    
    public GameObject googleMarketLogo;
    public GameObject itunesMarketLogo;

    public string shareTitle;
    public string shareMessage;

    public Text scoreText;
    public Text playerNameText;

	public GameObject uiButtons;
	public GameObject preparedSprites;

    /// <summary>
    /// Fraction of the Olympic record allowed as slack. With 0.1 and a 10 s record, any time under
    /// 11 s qualifies.
    /// </summary>
    public float celebrateMargin = 0.1f;

    public void init(bool isRunningEvent, float valueObtain, GameMaster.GameMode discipline)
    {
        // Shifts the mode's numeric value down by one, so mode value 3 becomes discipline 2.
        DisciplinesEnumerator discipDep = (DisciplinesEnumerator)((int)discipline - 1);

        init(isRunningEvent, valueObtain, discipDep);
    }
    public void init(bool isRunningEvent, float valueObtain, DisciplinesEnumerator discipline)
    {
        this.isRunningEvent = isRunningEvent;
        this.valueReached = valueObtain;
        this.discipline = discipline;

        string scoreTxt = string.Format("{0:0.##}",valueReached);
        if (isRunningEvent)
        {
            scoreTxt += " s";
        }
        else
        {
            scoreTxt += " m";
        }
        // A first share takes priority over the record checks.
        if (!SaveData.Instance.HasShared)
        {
            shareTitle = LocaleLoader.GetString("ui.share.firstmark");
            shareMessage = string.Format(LocaleLoader.GetString("ui.share.messagefirstmark"), scoreTxt, LocaleLoader.GetString("disciplines." + discipline.ToString().ToLower()));

            setMyFirstMark();
        }
        else if (hasNewRecord())
        {
            goodJobMessage.SetActive(false);
            newRecordMessage.SetActive(true);
            firstMarkMessage.SetActive(false);

            shareTitle = LocaleLoader.GetString("ui.share.title");
            shareMessage = string.Format(LocaleLoader.GetString("ui.share.messagenewrecord"), scoreTxt, LocaleLoader.GetString("disciplines." + discipline.ToString().ToLower()));
        }
        else
        {
            goodJobMessage.SetActive(true);
            newRecordMessage.SetActive(false);
            firstMarkMessage.SetActive(false);

            shareTitle = LocaleLoader.GetString("ui.share.title");
            // The good-mark message also receives the saved best time as a third argument.
            shareMessage = string.Format(LocaleLoader.GetString("ui.share.messagegoodmark"), scoreTxt, LocaleLoader.GetString("disciplines." + discipline.ToString().ToLower()), SaveData.Instance.GetDisciplineTimes(discipline).bestTime);
        }

        scoreText.text = scoreTxt;
        playerNameText.text = SaveData.Instance.PlayerName;

        HideAdByPlatform();
    }
    
    public void OnEnable()
    {
        HideAdByPlatform();
    }

    public void HideAdByPlatform()
    {
        googleMarketLogo.SetActive(true);
        itunesMarketLogo.SetActive(false);
    }

    public void takeScreenshot()
    {
        // Without write permission nothing happens, and shareButtonPressed will then share text
        // only.
        if (!Amanda.hasPermissionToWrite()) { return; }

        Log.E("Debug tomar screenshot");
        SoundManager.Instance.playCameraSFX();
        ScreenShootManager.Instance.TakeScreenShootButtonClicked(new ScreenShootManager.OnPreScreenshotTake(hideUI), new ScreenShootManager.OnPostScreenshotTaked(showUI));
    }

    public void takeScreenshotWithoutConfirmation()
    {
        if (!Amanda.hasPermissionToWrite()) { return; }

        Log.E("Debug tomar screenshot");
        SoundManager.Instance.playCameraSFX();
        ScreenShootManager.Instance.TakeScreenShootButtonClicked(new ScreenShootManager.OnPreScreenshotTake(hideUI), new ScreenShootManager.OnPostScreenshotTaked(showUITakingPicture));
    }

    public void closeSharePanelButtonPressed()
    {
        SoundManager.Instance.playButtonSFXAsync();
        this.gameObject.SetActive(false); 
    }

    public void shareButtonPressed()
    {
        // Data is saved before the native share is opened.
        SaveData.Instance.Save();
        if (!Amanda.hasPermissionToWrite())
        {
            Amanda.SimpleShareTextNative(this.shareTitle, this.shareMessage);
        }
        else
        {
            Amanda.SimpleShareDataImageNative(ScreenShootManager.Instance.GetLastScreenshotPath(), this.shareTitle, this.shareMessage);
        }
        closeSharePanelButtonPressed();
    }

    public bool canShowShare()
    {
        // True for a first share, or for a new record that also falls inside the margin around the
        // Olympic record.
        return !SaveData.Instance.HasShared || (hasNewRecord() && hasSuperateGameDesignerPopupShowingRequirements());
    }

    public bool hasSuperateGameDesignerPopupShowingRequirements()
    {
        float olimpicValue = 0;
        float marginSize= 0;

        // Any mode not listed falls through to the javelin record.
        switch (GameMaster.CurrentGameMode)
        {
            case GameMaster.GameMode.sprint100:
                olimpicValue = AchievementsRecords.Instance.sprint100OlympicRecord;
                break;
            case GameMaster.GameMode.sprint400:
                olimpicValue = AchievementsRecords.Instance.sprint400OlympicRecord;
                break;
            case GameMaster.GameMode.hurdling110:
                olimpicValue = AchievementsRecords.Instance.hurdling110OlympicRecord;
                break;
            case GameMaster.GameMode.hammerThrow:
                olimpicValue = AchievementsRecords.Instance.hammerOlympicRecord;
                break;
            case GameMaster.GameMode.longJump:
                olimpicValue = AchievementsRecords.Instance.longJumpOlympicRecord;
                break;
            case GameMaster.GameMode.poleVault:
                olimpicValue = AchievementsRecords.Instance.poleVaultOlympicRecord;
                break;
            default:
                olimpicValue = AchievementsRecords.Instance.javelinOlympicRecord;
                break;
        }

        // Reads GameMaster.RunningEvent rather than the isRunningEvent field set by init.
        if (GameMaster.RunningEvent)
        {
            // A lower time is better. With a record of 10 and a margin of 0.1, the bound is 11, so
            // 10.5 passes.
            marginSize = olimpicValue + (olimpicValue * celebrateMargin);
            if (this.valueReached < marginSize)
            {
                return true;
            }
        }
        else
        {
            // A longer distance is better. With a record of 80 and a margin of 0.1, the bound is
            // 72, so 75 passes.
            marginSize = olimpicValue - (olimpicValue * celebrateMargin);
            if (this.valueReached > marginSize)
            {
                return true;
            }
        }

        return false;
    }

    public bool hasNewRecord()
    {
        if(isRunningEvent)
        {
            // A time equal to or below the saved best counts, but a value of 0 or less never does.
            if(this.valueReached <= SaveData.Instance.GetDisciplineTimes(discipline).bestTime && this.valueReached > 0)
            {
                return true;
            }
        }
        else
        {
            // A distance equal to or above the saved best counts, but a value of 0 or less never
            // does.
            if(this.valueReached >= SaveData.Instance.GetDisciplineTimes(discipline).bestTime && this.valueReached > 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool hasGoodMark()
    {
        // True when the value is inside the Olympic margin but is not a new record.
        return hasSuperateGameDesignerPopupShowingRequirements() && !hasNewRecord();
    }

	public void hideUI()
	{
		uiButtons.SetActive(false);
		preparedSprites.SetActive(true);
	}

	/// <summary>
	/// Only brings the buttons back; preparedSprites stays active.
	/// </summary>
	public void showUI(bool screenshotTaked)
	{
		uiButtons.SetActive(true);
	}

    /// <summary>
    /// Callback for takeScreenshotWithoutConfirmation. It restores the buttons and shares
    /// immediately, which also closes the panel.
    /// </summary>
    public void showUITakingPicture(bool screenshotTaked)
    {
        uiButtons.SetActive(true);
        shareButtonPressed();
    }

    public void setMyFirstMark()
    {
        firstMarkMessage.SetActive(true);
        newRecordMessage.SetActive(false);
        goodJobMessage.SetActive(false);
    }
}
