/*
 * Fills the four-row ranking from a ZombieState array ordered by finishing place. Each entry gets
 * a face sprite whose Image tag equals the zombie's name. The face set for each row depends on the
 * human's current round, and the human's own row shows the saved player name instead of the zombie
 * name. After filling the rows, SetFaces writes results to SaveData and then refreshes the share
 * panel and the record texts. In round 3 it writes the final places, a medal count and a
 * leaderboard total; in every round it adds the human's time, so each call has lasting effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class zombieController : MonoBehaviour {

	public UIzombie firstZombie;
	public UIzombie secondZombie;
	public UIzombie thirdZombie;
	public UIzombie fourthZombie;

	/// <summary>
	/// Face sprite sources: an Image is picked only when its tag equals a zombie's currentName
	/// string, so every name needs a tagged entry in each array.
	/// </summary>
	public Image[] sadFaces;
	public Image[] happyFaces;
	public Image[] normalFaces;
    public SharePanelMaster sharePanel;

    /// <summary>
    /// Record displays, refreshed after each SetFaces through UpdateText; actualRound is refreshed
    /// through UpdateRound.
    /// </summary>
    public FixtureRecords[] records;
    public FixtureRecords actualRound;

   

	public void Hide() {
		this.gameObject.SetActive(false);
	}
	
	public void Show(){
		this.gameObject.SetActive(true);
	}

    /// <summary>
    /// stopwatch needs at least four entries ordered by place, with index 0 as the winner; the
    /// object is activated first even if Show was not called.
    /// </summary>
    public void SetFaces(ZombieState[] stopwatch)
    {
       
        this.gameObject.SetActive(true);
        int roundPlayer = GameMaster.instance.GetHumanPlayer().currentRound;
        // roundForTime picks the roundTimes slot shown. Rounds 0 and 1 use their own index, and
        // later rounds use one less, e.g. round 3 reads roundTimes[2] and round 2 reads
        // roundTimes[1].
        int roundForTime = roundPlayer;

        string playerName = GameMaster.instance.GetHumanPlayer().currentName.ToString();
        
        if (roundPlayer > 1)
            roundForTime = roundPlayer - 1;
        
        switch (roundPlayer)
        {
            // Round 0: the winner gets a happy face and places 2 to 4 get normal faces.
            case 0:
                //Choose The happyFace
                foreach (Image face in happyFaces)
                {
                    // If no face tag matches, the row keeps its previous face, name and time.
                    if (face.tag == stopwatch[0].currentName.ToString())
                    {
                        firstZombie.setFace(face);
                        // playerName is the human's currentName, so the row with that name shows
                        // SaveData.PlayerName instead.
                        if (playerName == stopwatch[0].currentName.ToString())
                        {
                            firstZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else {
                            firstZombie.setName(stopwatch[0].currentName.ToString());
                        }
                        firstZombie.setTime(stopwatch[0].roundTimes[roundForTime]);
                        // Stops at the first happy face that matches the winner.
                        break;
                    }
                }

                // No break here: the loop walks every normal face, so places 2 to 4 each find
                // their own sprite in one pass.
                foreach (Image face in normalFaces)
                {
                    if (face.tag == stopwatch[1].currentName.ToString())
                    {
                        secondZombie.setFace(face);
                        if (playerName == stopwatch[1].currentName.ToString())
                        {
                            secondZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            secondZombie.setName(stopwatch[1].currentName.ToString());
                        }
                        secondZombie.setTime(stopwatch[1].roundTimes[roundForTime]);
                    }
                    else if (face.tag == stopwatch[2].currentName.ToString())
                    {
                        thirdZombie.setFace(face);
                        if (playerName == stopwatch[2].currentName.ToString())
                        {
                            thirdZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            thirdZombie.setName(stopwatch[2].currentName.ToString());
                        }
                        thirdZombie.setTime(stopwatch[2].roundTimes[roundForTime]);
                    }
                    else if (face.tag == stopwatch[3].currentName.ToString())
                    {
                        fourthZombie.setFace(face);
                        if (playerName == stopwatch[3].currentName.ToString())
                        {
                            fourthZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            fourthZombie.setName(stopwatch[3].currentName.ToString());
                        }
                        fourthZombie.setTime(stopwatch[3].roundTimes[roundForTime]);
                    }
                }
                break;
            // Round 1: the winner is happy and places 2 to 4 are sad.
            case 1:
                foreach (Image face in happyFaces)
                {
                    if (face.tag == stopwatch[0].currentName.ToString())
                    {
                        firstZombie.setFace(face);
                        if (playerName == stopwatch[0].currentName.ToString())
                        {
                            firstZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            firstZombie.setName(stopwatch[0].currentName.ToString());
                        }
                        firstZombie.setTime(stopwatch[0].roundTimes[roundForTime]);
                        break;
                    }
                }
                foreach (Image face in sadFaces)
                {
                    if (face.tag == stopwatch[1].currentName.ToString())
                    {
                        secondZombie.setFace(face);
                        if (playerName == stopwatch[1].currentName.ToString())
                        {
                            secondZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            secondZombie.setName(stopwatch[1].currentName.ToString());
                        }
                        secondZombie.setTime(stopwatch[1].roundTimes[roundForTime]);
                    }
                    else if (face.tag == stopwatch[2].currentName.ToString())
                    {
                        thirdZombie.setFace(face);
                        if (playerName == stopwatch[2].currentName.ToString())
                        {
                            thirdZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            thirdZombie.setName(stopwatch[2].currentName.ToString());
                        }
                        thirdZombie.setTime(stopwatch[2].roundTimes[roundForTime]);
                    }
                    else if (face.tag == stopwatch[3].currentName.ToString())
                    {
                        fourthZombie.setFace(face);
                        if (playerName == stopwatch[3].currentName.ToString())
                        {
                            fourthZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            fourthZombie.setName(stopwatch[3].currentName.ToString());
                        }
                        fourthZombie.setTime(stopwatch[3].roundTimes[roundForTime]);
                    }
                }
                break;
            // Rounds 2 and 3: the winner is happy, places 2 and 3 are normal and fourth is sad. A
            // round outside 0 to 3 leaves every row unchanged but still runs the saving below.
            case 2:
            case 3:
                foreach (Image face in happyFaces)
                {
                    if (face.tag == stopwatch[0].currentName.ToString())
                    {
                        firstZombie.setFace(face);
                        if (playerName == stopwatch[0].currentName.ToString())
                        {
                            firstZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            firstZombie.setName(stopwatch[0].currentName.ToString());
                        }
                        firstZombie.setTime(stopwatch[0].roundTimes[roundForTime]);
                        break;
                    }
                }
                foreach (Image face in normalFaces)
                {
                    if (face.tag == stopwatch[1].currentName.ToString())
                    {
                        secondZombie.setFace(face);
                        if (playerName == stopwatch[1].currentName.ToString())
                        {
                            secondZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            secondZombie.setName(stopwatch[1].currentName.ToString());
                        }
                        secondZombie.setTime(stopwatch[1].roundTimes[roundForTime]);
                    }
                    else if (face.tag == stopwatch[2].currentName.ToString())
                    {
                        thirdZombie.setFace(face);
                        if (playerName == stopwatch[2].currentName.ToString())
                        {
                            thirdZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            thirdZombie.setName(stopwatch[2].currentName.ToString());
                        }
                        thirdZombie.setTime(stopwatch[2].roundTimes[roundForTime]);
                    }
                }
                // The fourth row searches sadFaces separately and stops at its first match.
                foreach (Image face in sadFaces)
                {
                    if (face.tag == stopwatch[3].currentName.ToString())
                    {
                        fourthZombie.setFace(face);
                        if (playerName == stopwatch[3].currentName.ToString())
                        {
                            fourthZombie.setName(SaveData.Instance.PlayerName);
                        }
                        else
                        {
                            fourthZombie.setName(stopwatch[3].currentName.ToString());
                        }
                        fourthZombie.setTime(stopwatch[3].roundTimes[roundForTime]);
                        break;
                    }
                }
                break;
        }

        

        // Final round: stores the human's place (-1 if absent) and the top three names, and
        // increments a medal count only for places 0 to 2.
        if (roundPlayer == 3)
        {
            SaveData.Instance.PlayerPlace = System.Array.IndexOf(stopwatch, GameMaster.instance.GetHumanPlayer());
            SaveData.Instance.LastRoundFirstPlace = stopwatch[0].currentName;
            SaveData.Instance.LastRoundSecondPlace = stopwatch[1].currentName;
            SaveData.Instance.LastRoundThirdPlace = stopwatch[2].currentName;

            if (SaveData.Instance.PlayerPlace == 0)
            {
                // allDisciplines is indexed by the game mode's enum value minus one, e.g. a mode
                // with value 1 updates slot 0.
                SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].goldMedals++;
            }
            else if (SaveData.Instance.PlayerPlace == 1)
            {
                SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].silverMedals++;
            }
            else if (SaveData.Instance.PlayerPlace == 2)
            {
                SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].bronzeMedals++;
            }
            SaveData.Instance.Save();

            // The total is submitted after the new medal has been saved, so it includes that
            // medal.
            LeaderboardsConfigurator.Instance.submitTotalScore(SaveData.Instance.PlayerStats.gameStats.getTotalPoints());
        }
        else {
            // Before the final, a round time at or above this discipline's saved bestTime triggers
            // the round popup. The time is read from the event master's current round, not from
            // roundForTime.
            if (GameMaster.instance.GetHumanPlayer().roundTimes[GameMaster.instance.currentEventMaster.currentRound] >= SaveData.Instance.GetDisciplineTimes((int)GameMaster.CurrentGameMode).bestTime)
            {
                PopUpTrainManager.Instance.ShowPopupRound();
            }
        }
        showSharePanel();

        // Every call passes the human's current-round time to addTime and saves, so calling
        // SetFaces twice for one round records that time twice.
        SaveData.Instance.addTime(GameMaster.instance.GetHumanPlayer().roundTimes[GameMaster.instance.currentEventMaster.currentRound]);
        SaveData.Instance.Save();
        // Records refresh after the save, so they reflect the time just added.
        updateRecords();



    }

    /// <summary>
    /// Initialises the share panel with the event flag, the human's current-round time and the
    /// mode. It is shown and a screenshot is taken only when the human has no fault and
    /// canShowShare allows it; HasShared is then set.
    /// </summary>
    public void showSharePanel()
    {
        sharePanel.init(GameMaster.RunningEvent, GameMaster.instance.GetHumanPlayer().roundTimes[GameMaster.instance.currentEventMaster.currentRound], GameMaster.CurrentGameMode);
        if (!GameMaster.instance.GetHumanPlayer().onFault && sharePanel.canShowShare())
        {
            sharePanel.gameObject.SetActive(true);
            sharePanel.takeScreenshot();
            SaveData.Instance.HasShared = true;            
        }
        else
        {
            sharePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes every record text, then the current-round display.
    /// </summary>
    private void updateRecords() {
        for (int i = 0; i < records.Length; i++) {
            records[i].UpdateText();
        }

        actualRound.UpdateRound();
    }

	/// <summary>
	/// Pre-race setup: normal faces for all four rows and the zombie names as they are, without
	/// substituting the saved player name; times are not touched.
	/// </summary>
	public void SetStartingFaces(ZombieState[] stopwatch){
		foreach(Image face in normalFaces)
		{
			if(face.tag == stopwatch[0].currentName.ToString()){
				firstZombie.setFace(face);
				firstZombie.setName(stopwatch[0].currentName.ToString());
			}else if(face.tag == stopwatch[1].currentName.ToString()){
				secondZombie.setFace(face);
				secondZombie.setName(stopwatch[1].currentName.ToString());
			}else if(face.tag == stopwatch[2].currentName.ToString()){
				thirdZombie.setFace(face);
				thirdZombie.setName(stopwatch[2].currentName.ToString());
			}
			else if(face.tag == stopwatch[3].currentName.ToString()){
				fourthZombie.setFace(face);
				fourthZombie.setName(stopwatch[3].currentName.ToString());
			}
		}
	}

    /// <summary>
    /// Debug dump. It logs a label for the round, using the error log for a round outside 0 to 3.
    /// It then logs each zombie's time to two decimals, adding the simulated time for AI-controlled
    /// zombies.
    /// </summary>
    public void PrintDebug(ZombieState[] stopwatch,int currentround)
    {
        switch (currentround)
        {
            case 0:
                Log.D("RONDA BASE");
                break;
            case 1:
                Log.D("RONDA REPECHAJE");
                break;
            case 2:
                Log.D("RONDA SEMIFINAL");
                break;
            case 3:
                Log.D("RONDA FINAL");
                break;
            default:
                Log.E("RONDA ERRONEA");
                break;
        }
        foreach (ZombieState zombie in stopwatch)
        {
            // Rounds below 2 read roundTimes[currentround] and later rounds read
            // roundTimes[currentround-1], matching roundForTime in SetFaces.
            if (currentround < 2)
            {
                if (zombie.AIControlled)
                {
                    Log.D("Zombie IA " + zombie.currentName + " time de ronda: " + zombie.roundTimes[currentround].ToString("N2")
                        + " $ tiempo simulado: " + zombie.zombieAI.simulatedTime);
                }
                else {
                    Log.D("Zombie PLAYER " + zombie.currentName + " time de ronda: " + zombie.roundTimes[currentround].ToString("N2"));
                }
            }
            else {
                if (zombie.AIControlled)
                {
                    Log.D("Zombie IA " + zombie.currentName + " time de ronda: " + zombie.roundTimes[currentround-1].ToString("N2")
                        + " $ tiempo simulado: " + zombie.zombieAI.simulatedTime);
                }
                else
                {
                    Log.D("Zombie PLAYER " + zombie.currentName + " time de ronda: " + zombie.roundTimes[currentround-1].ToString("N2"));
                }
            }
            
        }
    }
}
