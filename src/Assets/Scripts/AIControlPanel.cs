/*
 * Holds one AI zombie's tuning values for each discipline and turns a given value into
 * minPressTime by dividing it by the ratio for the 100, 110 or 400 mode. When debugMode is set,
 * debugRatio replaces the result.
 */
using UnityEngine;
using AssemblyCSharp;


[SerializeField]
public class AIControlPanel : MonoBehaviour {	
	[HideInInspector] public float minPressTime, maxPressTime;

	public ZombieState.ZombieNames AIName;
	
	public float avrToRun = 0f;
	public float chanceToJump = 0f;
	public float minStamina = 0f;
	public float chargeStamina = 0f;
	public float zombieRatio100,zombieRatio110,zombieRatio400;
	public float debugRatio;
	
	public float startFullRunning400;

	public bool debugMode;

	private DisciplineTimes discTimes;

	/// <summary>
	/// Any mode other than the three sprint or hurdle modes returns -1.
	/// </summary>
	public float GetRatio(){
		switch(GameMaster.CurrentGameMode){
		case GameMaster.GameMode.sprint100:
			return zombieRatio100;
		case GameMaster.GameMode.hurdling110:
			return zombieRatio110;
		case GameMaster.GameMode.sprint400:
			return zombieRatio400;
		default:
			return -1;
		}

	}

	public void LoadRatio100(float r){
		if (debugMode) {
			minPressTime = debugRatio;
		} else {
			// Example: r = 1.2 and zombieRatio100 = 0.8 give minPressTime = 1.5. A ratio of zero
			// gives an infinite float, or NaN when r is also zero.
			minPressTime = r / zombieRatio100;
		}
	}
	public void LoadRatio110(float r){
		if (debugMode) {
			minPressTime = debugRatio;
		} else {
			minPressTime = r / zombieRatio110;
		}
	}
	public void LoadRatio400(float r){
		if (debugMode) {
			minPressTime = debugRatio;
		} else {
			minPressTime = r / zombieRatio400;
		}
	}

}
