using UnityEngine;
using UnityEngine.UI;

// Carteles del fixture: la mejor marca de la disciplina y el nombre de la ronda actual.
public class FixtureRecords : MonoBehaviour {

	public void UpdateText () {
		float best = SaveData.Instance.GetDisciplineTimes (GameMaster.instance.currentGameMode).bestTime;
		GetComponent<Text> ().text = best > 0 ? best.ToString ("N2") : "-";
	}

	public void UpdateRound () {
		int round = GameMaster.instance.raceMaster.getCurrentRound ();
		if (round >= 0) {
			GetComponent<Text> ().text = LocaleLoader.RoundName (round);
		}
	}
}
