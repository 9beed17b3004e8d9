/*
 * Builds a medal share message for the awards screen and shares it as soon as the panel is
 * enabled. OnEnable reads the game mode, best time and place, then formats the score in seconds
 * for running modes and metres otherwise. Without write permission it shares text only and closes.
 * Otherwise it takes a screenshot: hideUI hides the buttons before the capture, and showUI
 * afterwards shares the image and closes the panel, which turns the other buttons back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanelAwardsMaster : MonoBehaviour {

    public Image bg;

    public float valueReached;
    public int medal;
    public bool isRunningEvent;
    public DisciplinesEnumerator discipline;
    public string shareTitle;
    public string shareMessage;

    public Text scoreText;

    public GameObject uiButtons;
    public GameObject preparedSprites;
    public GameObject[] otherButtonsToHide;

    public GameObject googleMarketLogo;
    public GameObject itunesMarketLogo;

    public void init(bool isRunningEvent, float valueObtain, GameMaster.GameMode discipline, int medal)
    {
        // Shifts the mode's numeric value down by one to get the discipline. For example, a mode
        // with value 3 becomes discipline 2.
        DisciplinesEnumerator discipDep = (DisciplinesEnumerator)((int)discipline - 1);
        // Only this overload sets medal. Calling the other overload directly keeps the previous
        // value.
        this.medal = medal;

        init(isRunningEvent, valueObtain, discipDep);
    }
    public void init(bool isRunningEvent, float valueObtain, DisciplinesEnumerator discipline)
    {
        this.isRunningEvent = isRunningEvent;
        this.valueReached = valueObtain;
        this.discipline = discipline;

        // Shows at most two decimals and drops trailing zeros, so 9.876 gives "9.88" and 10 gives
        // "10".
        string scoreTxt = string.Format("{0:0.##}",valueReached);
        
        if (isRunningEvent)
        {
            scoreTxt += " s";
        }
        else
        {
            scoreTxt += " m";
        }

        this.shareTitle = LocaleLoader.GetString("ui.awards.share.title");

        string medalTxt = string.Empty;
        // 0 means gold, 1 means silver, and any other value means bronze.
        if (this.medal == 0)
        {
            medalTxt = LocaleLoader.GetString("medal.gold");
        }
        else if (this.medal == 1)
        {
            medalTxt = LocaleLoader.GetString("medal.silver");
        }
        else
        {
            medalTxt = LocaleLoader.GetString("medal.bronze");
        }

        // The template receives the medal name and the localized discipline name, which is looked
        // up by the lowercased enum name.
        this.shareMessage = string.Format(LocaleLoader.GetString("ui.awards.share.message"), medalTxt, LocaleLoader.GetString( "disciplines." + discipline.ToString().ToLower()));


        scoreText.text = scoreTxt;

        HideAdByPlatform();
    }


    /// <summary>
    /// Always shows the Google market logo and hides the iTunes one; no platform is checked.
    /// </summary>
    public void HideAdByPlatform()
    {
        googleMarketLogo.SetActive(true);
        itunesMarketLogo.SetActive(false);
    }


    private void OnEnable()
    {
        // Only sprint100, sprint400 and hurdling110 count as running events, so only those scores
        // get seconds.
        init( (AwardsSceneManager.gameMode == GameMaster.GameMode.sprint100
                || AwardsSceneManager.gameMode == GameMaster.GameMode.sprint400 
             || AwardsSceneManager.gameMode == GameMaster.GameMode.hurdling110), GameMaster.instance.GetHumanPlayer().GetBestTime(), AwardsSceneManager.gameMode, SaveData.Instance.PlayerPlace);

        shareInmediately();

        HideAdByPlatform();
    }


    public void shareInmediately()
    {
        // Without write permission, no screenshot is taken and text alone is shared right away.
        if (!Amanda.hasPermissionToWrite())
        {
            Amanda.SimpleShareTextNative(this.shareTitle, this.shareMessage);
            this.closeSharePanelButtonPressed();
        }
        else
        {
            takeScreenshot();
        }
    }


    public void takeScreenshot()
    {
        Log.E("Debug tomar screenshot");

        SoundManager.Instance.playCameraSFX();

        // hideUI runs before the capture and showUI runs after it, and showUI goes on to share the
        // image.
        ScreenShootManager.Instance.TakeScreenShootButtonClicked( new ScreenShootManager.OnPreScreenshotTake(hideUI), new ScreenShootManager.OnPostScreenshotTaked(showUI) );
    }

    public void closeSharePanelButtonPressed()
    {
        SoundManager.Instance.playButtonSFXAsync();

        this.gameObject.SetActive(false);

        // Turns back on the buttons that hideUI switched off.
        if( this.otherButtonsToHide != null )
        {
            foreach(GameObject go in otherButtonsToHide)
            {
                go.SetActive(true);
            }
        }
    }
    public void shareButtonPressed()
    {
        Amanda.SimpleShareDataImageNative(ScreenShootManager.Instance.GetLastScreenshotPath(), this.shareTitle, this.shareMessage);
        this.closeSharePanelButtonPressed();
    }

    public void hideUI()
    {
        uiButtons.SetActive(false);
        preparedSprites.SetActive(true);

        if (this.otherButtonsToHide != null)
        {
            foreach (GameObject go in otherButtonsToHide)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The flag is not checked, so the last screenshot path is shared either way.
    /// </summary>
    public void showUI(bool screenshotTaked)
    {
        uiButtons.SetActive(true);
        shareButtonPressed();
    }
}
