using UnityEngine;

// The "rate the game" popup of the awards scene: asked after a gold medal, until the player rates the game.
public class PopUpRateManager : MonoBehaviour {

	public delegate void OnPopupClose ();

	public static PopUpRateManager Instance;

	public GameObject popup;

	private OnPopupClose onClose;
	private bool asked;	// once per ceremony: leaving the awards asks it again on its way out

	void Awake () {
		// The last popup to wake up becomes Instance.
		Instance = this;
		popup.SetActive (false);
	}

	// true when it shows: then onPopupClose runs when the player closes it
	public bool ShowPopup (OnPopupClose onPopupClose) {
		// Shown only when PlayerPlace is 0, the player hasn't rated, and it wasn't already asked
		// in this ceremony.
		if (SaveData.Instance.HasRated || SaveData.Instance.PlayerPlace != 0 || asked) {
			return false;
		}
		asked = true;
		onClose = onPopupClose;
		popup.SetActive (true);
		return true;
	}

	public void RateButtonPressed () {
		SoundManager.Instance.playButtonAcceptSFXAsync ();
		SaveData.Instance.HasRated = true;
		SaveData.Instance.Save ();
		Amanda.RateApp ();
		Close ();
	}

	public void LaterButtonPressed () {
		SoundManager.Instance.playButtonSFXAsync ();
		Close ();
	}

	private void Close () {
		popup.SetActive (false);
		// The callback is cleared before it runs, so a second close can't run it again.
		OnPopupClose callback = onClose;
		onClose = null;
		if (callback != null) {
			callback ();
		}
	}
}
