/*
 * Switches the match screen between its phases (pre-game, ready, round end, match end and fault)
 * by turning on that phase's panel and turning off the other phase panels. Each phase setter also
 * drives the shared UIdialog, choosing its text and face, and the zombieController, which it hides
 * or shows and fills with the ranking. The round-end and match-end setters take the ranking array
 * ordered by finishing place. They find the human player's index in it through GameMaster and
 * record that index on the player with setEndPosition.
 */
using UnityEngine;

public class UIFixture : MonoBehaviour
{

    public GameObject preGame;
    public GameObject midGame;
    public GameObject endGame;
    public GameObject readyGame;
    public GameObject faultGame;
	public GameObject zombieHelp;
    public GameObject timewindow;
    public GameObject continueButton;
    public GameObject tryagainButton;

    /// <summary>
    /// Round-banner displays; each picks its banner from the human player's current round whenever
    /// it is enabled.
    /// </summary>
    public fullfixture pause;
    public fullfixture fixturePregame;

    public UIdialog dialog;
    public zombieController zController;


    void Start()
    {
		
    }

    /// <summary>
    /// Activates the dialog object before filling it with the fault text, then hides the ranking
    /// and every phase panel except faultGame.
    /// </summary>
    public void SetFaultGame()
    {
        dialog.gameObject.SetActive(true);
        dialog.SetFaultDialog();
        zController.Hide();
        preGame.SetActive(false);
        midGame.SetActive(false);
        faultGame.SetActive(true);
        endGame.SetActive(false);
        timewindow.SetActive(false);
        readyGame.SetActive(false);
    }

    /// <summary>
    /// zombieList is not read here; the method hides the ranking, shows the intro dialog for the
    /// current game mode and turns on the ShowTransparency layer.
    /// </summary>
    public void setPreGame(ZombieState[] zombieList)
    {
        zController.Hide();
        dialog.gameObject.SetActive(true);
        dialog.SetInitMatchDialog();
        preGame.SetActive(true);

        ShowTransparency.Instance.showLayer(true);

        midGame.SetActive(false);
        endGame.SetActive(false);
        timewindow.SetActive(false);
        readyGame.SetActive(false);
        faultGame.SetActive(false);
        dialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the dialog and shows only the ready panel; timewindow keeps whatever state the
    /// previous phase left it in.
    /// </summary>
    public void setReady(ZombieState[] zombieList)
    {
        dialog.gameObject.SetActive(false);
        readyGame.SetActive(true);
        preGame.SetActive(false);
        midGame.SetActive(false);
        endGame.SetActive(false);
        faultGame.SetActive(false);
    }

    /// <summary>
    /// Round-end view. SetFaces fills the ranking, and it also saves the human's time and may show
    /// popups. The dialog is then set from the same ordering, and midGame and the time window are
    /// shown.
    /// </summary>
    public void setMidGame(ZombieState[] stopwatch)
    {
        dialog.gameObject.SetActive(true);
        zController.Show();
        zController.SetFaces(stopwatch);
        dialog.SetEndRoundDialog(stopwatch);
        preGame.SetActive(false);
        midGame.SetActive(true);
        endGame.SetActive(false);
        timewindow.SetActive(true);
        readyGame.SetActive(false);
        faultGame.SetActive(false);
        // Finds the human by Equals and stores the first match's index, e.g. a human at
        // stopwatch[2] gets setEndPosition(2); if the human is absent, no position is set.
        int position = 0;
        for (int i = 0; i < stopwatch.Length; i++)
        {
            if (stopwatch[i].Equals(GameMaster.instance.GetHumanPlayer()))
            {
                position = i;
                GameMaster.instance.GetHumanPlayer().setEndPosition(i);
            break;
            }
        }
    }

    /// <summary>
    /// Match-end view, which shows the ranking and sets the end-match dialog.
    /// </summary>
    public void setEndgame(ZombieState[] stopwatch)
    {
        zController.Show();
        dialog.gameObject.SetActive(true);
        zController.SetFaces(stopwatch);
        // The try-again button and lose popup appear when the human is in round 1 or finished
        // fourth (stopwatch[3]); otherwise continue is shown. The index-3 check needs at least
        // four entries whenever the round is not 1.
        if (GameMaster.instance.GetHumanPlayer().currentRound == 1)
        {
            tryagainButton.SetActive(true);
            continueButton.SetActive(false);
            PopUpTrainManager.Instance.ShowPopupLose();
        }
        else if (stopwatch[3] == GameMaster.instance.GetHumanPlayer())
        {
            tryagainButton.SetActive(true);
            continueButton.SetActive(false);
            PopUpTrainManager.Instance.ShowPopupLose();
        }
        else
        {
            tryagainButton.SetActive(false);
            continueButton.SetActive(true);
        }

        // Same lookup as in setMidGame: the human's first index in stopwatch becomes the end
        // position.
        int pos =0;
        for (int i = 0; i < stopwatch.Length; i++)
        {
            if (stopwatch[i].Equals(GameMaster.instance.GetHumanPlayer()))
            {
                pos = i;
                GameMaster.instance.GetHumanPlayer().setEndPosition(i);
                break;
            }
        }
        // SetEndMatchDialog computes its own index with Array.IndexOf, so it does not depend on
        // pos.
        dialog.SetEndMatchDialog(stopwatch);
        preGame.SetActive(false);
        midGame.SetActive(false);
        endGame.SetActive(true);
        timewindow.SetActive(true);
        readyGame.SetActive(false);
        faultGame.SetActive(false);
	}
	
	
}
