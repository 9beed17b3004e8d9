/*
 * Holds AI difficulty tuning for the match as a scene-wide singleton: inspector curves,
 * per-discipline floor values and a final-round difficulty lookup driven by the player's medal
 * count. Awake publishes the instance, and Start builds the floor table from the individual
 * fields.
 */
using UnityEngine;

public class IAmanager : MonoBehaviour {

	private DisciplineTimes discTimes;
	public AIControlPanel[] zombisIA;

	public static IAmanager Instance;

	[Header("Curvas de aumento o reducion de velocidad en funcion de si vas ganando o no.")]
	public AnimationCurve IARunningSpeedLosing;
	public AnimationCurve IARunningSpeedWinning;

	public AnimationCurve[] IARoundsNotRunningDifficulty;
	[Header("Curvas de dificultad en la final")]
	public AnimationCurve IAFinalDifficult;
	
	public AnimationCurve[] IARunningTopSpeed;

	[HideInInspector]
	public	float[] disciplinesFloor;
	
	public float floorSpeed100 = 15;
	public float floorSpeed110 = 25;
	public float floorSpeed400 = 55;
	public float floorLongJump = 4;
	public float floorJaveline = 30;
	public float floorHammer = 25;
	public float floorPoleVault;

	public float secondsToCheckInRunning = 0.2f;
	public float hurdlePenalization = 0.8f;

	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		// Indexed by the GameMode value cast to int, so every mode stored here must cast below 8;
		// slots no mode writes stay 0.
		disciplinesFloor = new float[8];
		disciplinesFloor[(int)GameMaster.GameMode.sprint100] = floorSpeed100;
		disciplinesFloor[(int)GameMaster.GameMode.hurdling110] = floorSpeed110;
		disciplinesFloor[(int)GameMaster.GameMode.sprint400] = floorSpeed400;
		disciplinesFloor[(int)GameMaster.GameMode.longJump] = floorLongJump;
		disciplinesFloor[(int)GameMaster.GameMode.javelinThrow] = floorJaveline;
		disciplinesFloor[(int)GameMaster.GameMode.hammerThrow] = floorHammer;
		disciplinesFloor[(int)GameMaster.GameMode.poleVault] =  floorPoleVault;
	}

	public void LoadIA(){
	}


	public float EvaluateFinal(){
		// Dividing by 15 scales the medal total into the curve's input, so 15 medals gives 1 and 6
		// medals gives 0.4; the stats list is indexed one below the mode's enum value.
		float evaluation = IAFinalDifficult.Evaluate(SaveData.Instance.PlayerStats.gameStats.allDisciplines[(int)GameMaster.CurrentGameMode - 1].totalMedals()/15f);
		Log.D(evaluation.ToString());
		return evaluation;
	}


}
