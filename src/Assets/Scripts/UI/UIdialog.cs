/*
 * Drives the trainer dialog, made of a face image and a localized text box. Its locale key is
 * built as "ui." plus the lower-cased game mode plus a suffix chosen from the round and the human
 * player's placing, and LocalizedText.UpdateText then refreshes the shown string. The private win
 * flag is set by the round-end and match-end setters and read by GoToTrainingAction, so its value
 * comes from whichever setter ran last. The training buttons block touches and pass an action to
 * GameMaster.OnTrainingButtonPressed; that action either loads a scene or does nothing, and then
 * lifts the block.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIdialog : MonoBehaviour {

	public Image face;
	public Text dialog;
	public Image happy;
	public Image normal;
	public Image mad;
	public Image sad;
    public GameObject notification;
    public GameObject loadingPanel;


    /// <summary>
    /// Set from CheckPosition or from a medal index; while true, GoToTrainingAction only releases
    /// the touch blocker and stays on screen.
    /// </summary>
    private bool win;

    public void Start()
    {
        // Enables rich text, so markup inside the localized strings is rendered instead of
        // appearing as raw tags.
        dialog.supportRichText = true;
    }

    /// <summary>
    /// Round start reuses the match-start dialog.
    /// </summary>
    public void SetInitRoundDialog()
    {
        SetInitMatchDialog();
    }

    /// <summary>
    /// Resets to the normal face and the intro key, e.g. mode poleVault gives "ui.polevault.intro";
    /// it also clears win and hides the notification.
    /// </summary>
    public void SetInitMatchDialog()
    {
        face.sprite = normal.sprite;
        dialog.fontSize = 36;
        string localeCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".intro";
        dialog.GetComponent<LocalizedText>().localeStringCode = localeCode;
        dialog.GetComponent<LocalizedText>().UpdateText();
        notification.SetActive(false);
        win = false;
    }

    /// <summary>
    /// Loads the training scene when the reward check or the free-first-training flag passes.
    /// Otherwise it sets ComingFromDiscipline and loads the profile scene. The loading panel is
    /// shown in both branches before the load starts.
    /// </summary>
    public void GoToTrainingAlwaysAction()
    {
        if (Amanda.canCollectReward() || SaveData.Instance.FirstTrainingFreeEnable)
        {
            loadingPanel.SetActive(true);
            Application.LoadLevel("ZO-Training");
        }
        else
        {
            loadingPanel.SetActive(true);
            SaveData.Instance.ComingFromDiscipline = true;
            Application.LoadLevel("ZO-Profile");
        }
        // Releases the blocker that GoToTrainingAlways activated.
        TouchBlocker.Instance.Deactivate();
    }

    /// <summary>
    /// Blocks touches until GameMaster runs the callback, which ends by deactivating the blocker.
    /// </summary>
    public void GoToTrainingAlways()
    {
        TouchBlocker.Instance.Activate();
        GameMaster.instance.OnTrainingButtonPressed(GoToTrainingAlwaysAction);
    }

    /// <summary>
    /// Same flow as GoToTrainingAlways, but the callback is gated on the last result and the round.
    /// </summary>
    public void GoToTraining()
    {
        TouchBlocker.Instance.Activate();
        GameMaster.instance.OnTrainingButtonPressed(GoToTrainingAction);
    }

    /// <summary>
    /// Navigates only after a loss and only once the event master is past round 0. The touch
    /// blocker is released in every case, so a win or round 0 just lifts the block.
    /// </summary>
    public void GoToTrainingAction()
    {
        if (!win)
        {
            if (GameMaster.instance.currentEventMaster.currentRound > 0)
            {
                if (Amanda.canCollectReward() || SaveData.Instance.FirstTrainingFreeEnable)
                {
                    loadingPanel.SetActive(true);
                    Application.LoadLevel("ZO-Training");
                }
                else
                {
                    loadingPanel.SetActive(true);
                    SaveData.Instance.ComingFromDiscipline = true;
                    Application.LoadLevel("ZO-Profile");
                }
            }
        }
        TouchBlocker.Instance.Deactivate();
    }

    /// <summary>
    /// Round-end text from the ranking. position is the human's index, or -1 if absent, and
    /// CheckPosition decides win from the round and that index. The notification shows only on a
    /// loss after round 0. Font size starts at 50 and is raised for wins.
    /// </summary>
    public void SetEndRoundDialog(ZombieState[] stopwatch)
    {
        int currentRound = GameMaster.instance.GetHumanPlayer().currentRound;
        int position = System.Array.IndexOf(stopwatch, GameMaster.instance.GetHumanPlayer());

        win = GameMaster.GetRaceMaster.raceRounds.CheckPosition(GameMaster.instance.GetHumanPlayer().currentRound, position);
        string localeCode;
        dialog.fontSize = 50;
        if (!win)
        {
            if (currentRound > 0)
            {
                notification.SetActive(true);
            }
            else {
                notification.SetActive(false);
            }
        }
        else {
            notification.SetActive(false);
        }
        
        // Only rounds 0, 1 and 2 choose a new key; any other round keeps the previous key and only
        // refreshes it at the end.
        switch (currentRound)
        {
            case 0:
                if (win)
                {
                    dialog.fontSize = 60;
                    face.sprite = happy.sprite;
                    // Outside an event, a round-0 win keeps the previously set key but still
                    // switches to the happy face and size 60.
                    if (GameMaster.RunningEvent)
                    {
                        localeCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win";
                        dialog.GetComponent<LocalizedText>().localeStringCode = localeCode;
                    }
                    else {
                    }
                   
                }
                else
                {
                    // A round-0 loss gets the mad face and the match_lastchance key, e.g.
                    // "ui.polevault.match_lastchance".
                    face.sprite = mad.sprite;
                    localeCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_lastchance";
                    dialog.GetComponent<LocalizedText>().localeStringCode = localeCode;
                }
                break;
            case 1:
            case 2:
                if (win)
                {
                    dialog.fontSize = 64;
                    face.sprite = happy.sprite;
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower()+ ".match_lastchance_win";  
                }
                else
                {
                    face.sprite = sad.sprite;
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui."+ GameMaster.CurrentGameMode.ToString().ToLower()+ ".match_lose";
                }

                break;
        }
        // Refreshes the shown text from whichever key is now set, including a key left by an
        // earlier call.
        dialog.GetComponent<LocalizedText>().UpdateText();
    }

    /// <summary>
    /// Position-based overload. For poleVault, only whether the human's time for the event master's
    /// current round is above zero matters. Other modes show the fault text when onFault is set;
    /// otherwise pos 0-1 is good, 2-3 is regular and anything else, including -1, is bad.
    /// </summary>
    public void SetEndRoundDialog(int pos)
    {
        dialog.fontSize = 50;

        if (GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault)
        {
            if (GameMaster.instance.GetHumanPlayer().roundTimes[GameMaster.instance.currentEventMaster.currentRound] > 0)
            {
                dialog.fontSize = 60;
                face.sprite = happy.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui."+ GameMaster.CurrentGameMode.ToString().ToLower()+".round_win.good";
            }
            else {
                dialog.fontSize = 50;
                face.sprite = mad.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win.fault";
            }
        }
        else {
            if (GameMaster.instance.GetHumanPlayer().onFault)
            {
                dialog.fontSize = 50;
                face.sprite = mad.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win.fault";
            }
            else {
                switch (pos)
                {
                    case 0:
                    case 1:
                        dialog.fontSize = 60;
                        face.sprite = happy.sprite;
                        dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win.good";
                        break;
                    case 2:
                    case 3:
                        face.sprite = happy.sprite;
                        dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win.regular";
                        break;
                    default:
                        dialog.fontSize = 64;
                        face.sprite = sad.sprite;
                        dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".round_win.bad";
                        break;
                }
            }
           
        }

        
        dialog.GetComponent<LocalizedText>().UpdateText();
    }
    
    /// <summary>
    /// Match-end text from the ranking. Wins get size 70 and the happy face, with gold for index 0,
    /// silver for 1 and bronze for any other winning index. Losses show the notification. In an
    /// event, rounds below 3 get the mad face and match_lose, and round 3 or later get the sad face
    /// and nomedal; outside an event, a loss always gets match_lose.
    /// </summary>
    public void SetEndMatchDialog(ZombieState[] stopwatch)
    {
        int position = System.Array.IndexOf(stopwatch, GameMaster.instance.GetHumanPlayer());
        win = GameMaster.GetRaceMaster.raceRounds.CheckPosition(GameMaster.instance.GetHumanPlayer().currentRound, position);
        
        if (win)
        {
            dialog.fontSize = 70;
            face.sprite = happy.sprite;
            notification.SetActive(false);
            if (position == 0)
            {
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui."+ GameMaster.CurrentGameMode.ToString().ToLower()+".match_win.gold";
            }else if(position==1){
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.silver";
            }
            else
            {
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.bronze";
            }
        }
        else {
            // The notification appears on every loss here, and this hide or show replaces whatever
            // the round-end setter chose.
            notification.SetActive(true);
            if (GameMaster.RunningEvent)
            {
                dialog.fontSize = 50;
                int round = GameMaster.instance.GetHumanPlayer().currentRound;
                if (round< 3)
                {
                    face.sprite = mad.sprite;
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_lose";
                }
                else
                {
                    face.sprite = sad.sprite;
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.nomedal";
                }
            }
            else {
                face.sprite = sad.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_lose";
            }
        }
        dialog.GetComponent<LocalizedText>().UpdateText();
    }


    /// <summary>
    /// Uses the bare "fail" key rather than the mode-prefixed form; font size stays at whatever the
    /// previous setter left.
    /// </summary>
    public void SetFaultDialog()
    {
        face.sprite = mad.sprite;
        dialog.GetComponent<LocalizedText>().localeStringCode = "fail";
        dialog.GetComponent<LocalizedText>().UpdateText();
    }

    /// <summary>
    /// Index-based overload: 0, 1 and 2 map to gold, silver and bronze and set win. Any other
    /// index, e.g. 3 or -1, clears win, shows the notification and uses nomedal in an event or
    /// match_lose otherwise.
    /// </summary>
    public void SetEndMatchDialog(int pos)
    {
        dialog.fontSize = 50;
        switch (pos)
        {
            case 0:
                dialog.fontSize = 64;
                face.sprite = happy.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.gold";
                notification.SetActive(false);
				win = true;
                break;
            case 1:
                dialog.fontSize = 64;
                face.sprite = happy.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.silver";
                notification.SetActive(false);
				win = true;
                break;
            case 2:
                dialog.fontSize = 64;
                face.sprite = happy.sprite;
                dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.bronze";
                notification.SetActive(false);
				win = true;
                break;
            default:
                dialog.fontSize = 50;
                face.sprite = sad.sprite;
                if (GameMaster.RunningEvent)
                {
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_win.nomedal";
                }
                else {
                    dialog.GetComponent<LocalizedText>().localeStringCode = "ui." + GameMaster.CurrentGameMode.ToString().ToLower() + ".match_lose";
                }
				notification.SetActive(true);
				win = false;
                break;
        }
        dialog.GetComponent<LocalizedText>().UpdateText();
    }

    /// <summary>
    /// Hides the whole dialog object, face included, not only the text.
    /// </summary>
    public void ShutUpTrainer()
    {
        this.gameObject.SetActive(false);
    }
}
