/*
 * Shows the training popups. On GoToTraining it blocks touches and hands GoToTrainingAction to
 * GameMaster as the callback, which closes the popups and loads the training or profile scene.
 */
using UnityEngine;

// Popups que mandan a entrenar al jugador que pierde (o que no mejora su marca en la ronda).
public class PopUpTrainManager : MonoBehaviour {

	public static PopUpTrainManager Instance;

	public GameObject popupRound;
	public GameObject popupLose;
	public GameObject loadingPanel;

	void Awake () {
		Instance = this;
		popupRound.SetActive (false);
		popupLose.SetActive (false);
	}

	public void ShowPopupRound () {
		popupRound.SetActive (true);
	}

	public void ShowPopupLose () {
		// The lose popup replaces the round popup, so only one shows at a time.
		popupRound.SetActive (false);
		popupLose.SetActive (true);
	}

	public void ClosePopup () {
		SoundManager.Instance.playButtonBackSFXAsync ();
		popupRound.SetActive (false);
		popupLose.SetActive (false);
	}

	public void GoToTraining () {
		TouchBlocker.Instance.Activate ();
		GameMaster.instance.OnTrainingButtonPressed (GoToTrainingAction);
	}

	public void GoToTrainingAction () {
		popupRound.SetActive (false);
		popupLose.SetActive (false);
		loadingPanel.SetActive (true);
		if (Amanda.canCollectReward () || SaveData.Instance.FirstTrainingFreeEnable) {
			Application.LoadLevel ("ZO-Training");
		} else {
			// Only the profile route sets this flag; the training route leaves it as it was.
			SaveData.Instance.ComingFromDiscipline = true;
			Application.LoadLevel ("ZO-Profile");
		}
		TouchBlocker.Instance.Deactivate ();
	}
}
