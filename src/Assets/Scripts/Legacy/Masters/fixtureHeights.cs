using UnityEngine;
using UnityEngine.UI;

// Tabla de alturas de la garrocha: por cada altura los intentos del jugador (X fallado, O pasado, - salteado).
public class fixtureHeights : MonoBehaviour {

	public Text[] rows;		// una fila por altura, en el orden de Heights.heights

	private string[] results;

	public void Reset () {
		results = new string[rows.Length];
		for (int i = 0; i < rows.Length; i++) {
			results[i] = "";
			rows[i].text = Heights.heights[i].ToString ("N2") + "m";
		}
	}

	void Update () {
		if (results == null) Reset ();
		PoleVaultMaster master = GameMaster.instance.poleVaultMaster;
		float[] marks = GameMaster.instance.GetHumanPlayer ().roundTimes;
		int round = master.currentRound;
		for (int i = 0; i < rows.Length && i <= round && i < marks.Length; i++) {
			if (i == round) {
				results[i] = new string ('X', master.faultCount) + (marks[i] > 0 ? "O" : "");
			} else if (results[i] == "") {
				results[i] = marks[i] > 0 ? "O" : "-";
			}
			rows[i].text = Heights.heights[i].ToString ("N2") + "m " + results[i];
		}
	}
}
