/*
 * Fills the medals table: for each discipline in the player's saved stats it writes the gold,
 * silver, bronze and point counts into the Text arrays at the same index, showing "-" for zero,
 * and sums the points into the grand total shown below.
 */
using UnityEngine;

using UnityEngine.UI;

public class Medals : AbstractGameMaster {

	public Text[] goldMedals;
	public Text[] silverMedals;
	public Text[] bronzeMedals;
	public Text[] totalMedals;

	public Text totalPoints;


	private int totalPointsMedals;


	void OnEnable() {
		SoundManager.Instance.playMusic ( SoundManager.Instance.characterMenuMusic );
		loadTableValues();
	}

	public void loadTableValues() {

		int gold = 0;
		int silver = 0;
		int bronze = 0;

		// Reset so that refilling on each OnEnable does not add to the previous total; each of the
		// four Text arrays needs at least as many entries as allDisciplines.
		totalPointsMedals = 0;
		
		for (int i =0;i<SaveData.Instance.PlayerStats.gameStats.allDisciplines.Length;i++) {
			goldMedals[i].text 		= (SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].goldMedals==0) 		? "-" : SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].goldMedals.ToString();
			silverMedals[i].text 	= (SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].silverMedals==0) 		? "-" : SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].silverMedals.ToString();
			bronzeMedals[i].text 	= (SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].bronzeMedals==0) 		? "-" : SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].bronzeMedals.ToString();
			totalMedals[i].text 	= (SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].totalPoints()==0) 		? "-" : SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].totalPoints().ToString();

			totalPointsMedals += SaveData.Instance.PlayerStats.gameStats.allDisciplines[i].totalPoints();
		}

		totalPoints.text 		= getTotalPoints().ToString();
	}

	public int getTotalPoints() {return totalPointsMedals;}

}
