/*
 * Base for scene controllers. Escape or Backspace triggers backButtonPressed unless
 * backButtonLocked is set. That closes the newest popup from a stack if one is open, otherwise
 * loads backScene, and if there is no back scene exits through Amanda.OnExit. Touch input stays
 * blocked until the exit callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AbstractGameMaster : MonoBehaviour{

	public GameObject loadingPanel;
	public bool hasBackScene = true;
	public string backScene = "ZO-Menu";
	protected bool backButtonLocked = false;
	protected Stack<GameObject> popups;

	protected void init(){
		loadingPanel.SetActive (false);
		popups = new Stack<GameObject> ();
	}

	void Awake(){
		init ();
	}

	void LateUpdate () {
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) {
			// back button controller
			if (!backButtonLocked) {
				backButtonPressed ();
			}
		}
	}

	public void ExitApp(){
		TouchBlocker.Instance.Activate();
		// ExitAction runs only when Amanda calls it back, and that call is what unblocks touches.
		Amanda.OnExit(new Amanda.doActionAfterThis(ExitAction));
	}

	public void ExitAction(){
		Log.W ("Exit App!!");
		TouchBlocker.Instance.Deactivate();
		Application.Quit ();
	}

	public void backButtonPressed(){
		Log.D ("Back button Pressed");
		if (closeTopPopup ()) {
			SoundManager.Instance.playButtonBackSFXAsync();
		} else if (hasBackScene) {
			SoundManager.Instance.playButtonBackSFXAsync();
			loadingPanel.SetActive (true);
			Application.LoadLevel (backScene);
		} else {
			ExitApp();
		}
	}

	public void openPopup(GameObject popup){
		popups.Push (popup);
		popup.SetActive (true);
	}

	public bool closeTopPopup(){
		// popups is null until init runs, so the check also covers calls made before Awake.
		if (popups != null && popups.Count > 0) {
			GameObject popup = popups.Pop ();
			popup.SetActive (false);
			return true;
		}
		return false;
	}
}
