using UnityEngine;

// Pasar una altura en la garrocha: despues de un salto valido el jugador puede saltear la altura siguiente.
public class SkipRound : MonoBehaviour {

	public bool canSkip;
	public GameObject skipButton;

	public void Reset () {
		canSkip = false;
		skipButton.SetActive (false);
	}

	void Update () {
		skipButton.SetActive (CanSkipNow);
	}

	public void Skip () {
		if (!CanSkipNow) return;
		canSkip = false;
		GameMaster.instance.poleVaultMaster.currentRound++;		// AdvanceRound suma la otra
		GameMaster.instance.OnMidgameContinueGameButtonPressed ();
	}

	private bool CanSkipNow {
		get {
			PoleVaultMaster master = GameMaster.instance.poleVaultMaster;
			return canSkip && GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.MidGame
				&& master.currentRound + 2 < master.matchRounds;
		}
	}
}
