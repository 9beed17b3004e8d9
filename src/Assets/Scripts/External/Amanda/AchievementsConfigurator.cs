using UnityEngine;

// One per platform and build (AmandaConfigurator activates the right one), each with its achievement ids.
public class AchievementsConfigurator : MonoBehaviour
{
	public static AchievementsConfigurator Instance;

	// logro "record olimpico" de cada disciplina
	public string sprint100Key;
	public string sprint400Key;
	public string hurdling110Key;
	public string hammerKey;
	public string longJumpKey;
	public string javelinKey;
	public string poleVaultKey;

	public void OnEnable()
	{
		if (Instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		} else if (Instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	// mark: seconds in the races (lower is better), metres in the jumps and throws (higher is better)
	public void unlockAchievementOlympicRecord(GameMaster.GameMode mode, float mark)
	{
		AchievementsRecords records = AchievementsRecords.Instance;
		switch (mode) {
			case GameMaster.GameMode.sprint100:
				unlockIfBetter(sprint100Key, mark, records.sprint100OlympicRecord, true);
				break;
			case GameMaster.GameMode.sprint400:
				unlockIfBetter(sprint400Key, mark, records.sprint400OlympicRecord, true);
				break;
			case GameMaster.GameMode.hurdling110:
				unlockIfBetter(hurdling110Key, mark, records.hurdling110OlympicRecord, true);
				break;
			case GameMaster.GameMode.longJump:
				unlockIfBetter(longJumpKey, mark, records.longJumpOlympicRecord, false);
				break;
			case GameMaster.GameMode.poleVault:
				unlockIfBetter(poleVaultKey, mark, records.poleVaultOlympicRecord, false);
				break;
			case GameMaster.GameMode.javelinThrow:
				unlockIfBetter(javelinKey, mark, records.javelinOlympicRecord, false);
				break;
			case GameMaster.GameMode.hammerThrow:
				unlockIfBetter(hammerKey, mark, records.hammerOlympicRecord, false);
				break;
		}
	}

	private void unlockIfBetter(string achievementID, float mark, float record, bool lowerIsBetter)
	{
		if (mark > 0 && (lowerIsBetter ? mark < record : mark > record))
		{
			Amanda.UnlockAchievement(achievementID);
		}
	}
}
