/*
 * Drives the fixture panels of the events where the player competes alone. Each mid or end call
 * first simulates the rivals once per round, keeping each rival's best mark in bestMarks; in pole
 * vault, rivals who fail drop into outOfMatch. The player's place is their index in the standings
 * sorted by best mark. setEndgame also stores the podium, medal, best mark and total score in
 * SaveData and on the leaderboard. The two collections and simulatedRound live across rounds and
 * are cleared only when setPreGame sees round 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// Fixture de las pruebas de campo (salto, garrocha, jabalina, martillo): el jugador compite solo en pista
// y los otros zombies se simulan con RaceSimulator; cuenta la mejor marca de cada uno en el partido.
public class SingleFixture : MonoBehaviour {

	public GameObject preGame;
	public GameObject midGame;
	public GameObject endGame;
	public GameObject faultGame;
	public GameObject pauseGame;
	public GameObject marksWindow;
	public GameObject continueButton;
	public GameObject tryagainButton;

	public Text markText;
	public Text placeText;
	public Text attemptsText;

	public UIdialog dialog;

	private Dictionary<ZombieState.ZombieNames, float> bestMarks = new Dictionary<ZombieState.ZombieNames, float> ();
	private List<ZombieState.ZombieNames> outOfMatch = new List<ZombieState.ZombieNames> ();
	/// <summary>
	/// -1 means no round has been simulated yet in this match; UpdateTexts then shows "-" as the
	/// place.
	/// </summary>
	private int simulatedRound = -1;

	public void ResetFixture () {
		bestMarks.Clear ();
		outOfMatch.Clear ();
		simulatedRound = -1;
	}

	public void setPreGame (ZombieState human) {
		// Clearing only at round 0 lets best marks and eliminations carry over between the rounds
		// of one match.
		if (GameMaster.instance.currentEventMaster.currentRound == 0) {
			ResetFixture ();
		}
		dialog.gameObject.SetActive (true);
		dialog.SetInitMatchDialog ();
		ShowPanel (preGame);
	}

	public void setMidGame (ZombieState human) {
		SimulateRound (human);
		int place = GetPlace (human);
		human.setEndPosition (place);
		dialog.gameObject.SetActive (true);
		dialog.SetEndRoundDialog (place);
		ShowPanel (midGame);
		UpdateTexts (human, place);
	}

	public void setEndgame (ZombieState human) {
		SimulateRound (human);
		List<KeyValuePair<ZombieState.ZombieNames, float>> standings = GetStandings (human);
		int place = standings.FindIndex (s => s.Key == human.currentName);
		human.setEndPosition (place);
		dialog.gameObject.SetActive (true);
		dialog.SetEndMatchDialog (place);
		ShowPanel (endGame);
		UpdateTexts (human, place);

		// Indexes 0 to 2 are medal places; from index 3 on, the player must try again.
		continueButton.SetActive (place < 3);
		tryagainButton.SetActive (place >= 3);

		SaveData.Instance.PlayerPlace = Mathf.Min (place, 3);	// 3: sin medalla, como en las carreras
		SaveData.Instance.LastRoundFirstPlace = standings[0].Key;
		SaveData.Instance.LastRoundSecondPlace = standings[1].Key;
		SaveData.Instance.LastRoundThirdPlace = standings[2].Key;
		if (place == 0) {
			SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].goldMedals++;
		} else if (place == 1) {
			SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].silverMedals++;
		} else if (place == 2) {
			SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].bronzeMedals++;
		}
		SaveData.Instance.addTime (human.GetBestTime ());
		SaveData.Instance.Save ();
		LeaderboardsConfigurator.Instance.submitTotalScore (SaveData.Instance.PlayerStats.gameStats.getTotalPoints ());

		if (place >= 3) {
			PopUpTrainManager.Instance.ShowPopupLose ();
		}
	}

	public void SetFault () {
		dialog.gameObject.SetActive (true);
		dialog.SetFaultDialog ();
		ShowPanel (faultGame);
	}

	public void Pause () {
		dialog.gameObject.SetActive (false);
		ShowPanel (pauseGame);
	}

	public void UnPause () {
		pauseGame.SetActive (false);
		marksWindow.SetActive (false);
	}

	public void showFixture (ZombieState human) {
		marksWindow.SetActive (true);
		UpdateTexts (human, GetPlace (human));
	}

	// los rivales tiran una vez por ronda; en garrocha la IA pasa (1) o no (0) la altura y si no la pasa queda afuera
	private void SimulateRound (ZombieState human) {
		int round = GameMaster.instance.currentEventMaster.currentRound;
		// Guards against simulating twice when more than one panel call falls in the same round.
		if (round == simulatedRound) return;
		simulatedRound = round;
		bool vault = GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault;
		foreach (KeyValuePair<ZombieState.ZombieNames, float> mark in RaceSimulator.SimulateZombies (GameMaster.CurrentGameMode, human, GameMaster.instance.GetPlayers ())) {
			// The player's own simulated mark is skipped, because their real best comes from
			// GetBestTime in GetStandings.
			if (mark.Key == human.currentName || outOfMatch.Contains (mark.Key)) continue;
			float value = mark.Value;
			if (vault) {
				if (value <= 0) {
					outOfMatch.Add (mark.Key);
					continue;
				}
				// A rival who clears is credited with this round's height; for example, round 2
				// gives Heights.heights[2].
				value = Heights.heights[round];
			}
			float best;
			// A rival with no entry yet reads 0, so a negative mark is stored as 0.
			bestMarks.TryGetValue (mark.Key, out best);
			bestMarks[mark.Key] = Mathf.Max (best, value);
		}
	}

	// todos los zombies por su mejor marca; en un empate el jugador va primero
	private List<KeyValuePair<ZombieState.ZombieNames, float>> GetStandings (ZombieState human) {
		List<KeyValuePair<ZombieState.ZombieNames, float>> standings = new List<KeyValuePair<ZombieState.ZombieNames, float>> ();
		foreach (ZombieState.ZombieNames zombie in System.Enum.GetValues (typeof(ZombieState.ZombieNames))) {
			float best = 0;
			if (zombie == human.currentName) {
				best = human.GetBestTime ();
			} else {
				// Rivals never given a mark, such as those out after round 0, rank with 0.
				bestMarks.TryGetValue (zombie, out best);
			}
			standings.Add (new KeyValuePair<ZombieState.ZombieNames, float> (zombie, best));
		}
		standings.Sort ((a, b) => {
			// Equal keys return 0 because the sort may compare an element with itself.
			if (a.Key == b.Key) return 0;
			// Higher marks come first, e.g. 7.10 m before 6.85 m; ties go to the human, then
			// follow enum order.
			if (a.Value != b.Value) return b.Value.CompareTo (a.Value);
			if (a.Key == human.currentName) return -1;
			if (b.Key == human.currentName) return 1;
			return a.Key.CompareTo (b.Key);
		});
		return standings;
	}

	private int GetPlace (ZombieState human) {
		return GetStandings (human).FindIndex (s => s.Key == human.currentName);
	}

	private void UpdateTexts (ZombieState human, int place) {
		EventMaster master = GameMaster.instance.currentEventMaster;
		markText.text = human.GetBestTime ().ToString ("N2") + "m";
		// Index 0 shows as place 1.
		placeText.text = simulatedRound >= 0 ? (place + 1).ToString () : "-";
		// For example, currentRound 0 of matchRounds 3 shows 1/3.
		attemptsText.text = (master.currentRound + 1) + "/" + master.matchRounds;
	}

	private void ShowPanel (GameObject panel) {
		preGame.SetActive (panel == preGame);
		midGame.SetActive (panel == midGame);
		endGame.SetActive (panel == endGame);
		faultGame.SetActive (panel == faultGame);
		pauseGame.SetActive (panel == pauseGame);
		// The marks window shows with the mid, end and pause panels and is hidden for pre-game and
		// fault.
		marksWindow.SetActive (panel == midGame || panel == endGame || panel == pauseGame);
	}
}
