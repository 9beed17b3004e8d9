/*
 * Drives an AI zombie's run speed and its hurdle jumps. InitTImes sets a ramp target and a base
 * speed (speedAVG) from the player's saved discipline speeds, a floor and a per-round random
 * curve. Update then lerps currentRunSpeed toward a target over one period, and at each period's
 * end picks a new target from speedAVG, scaled by a losing or a winning curve depending on whether
 * the human is ahead. In hurdle mode, SetVallas must run before Update, which jumps each hurdle
 * with a seeded random chance once it is within five hurdle widths. HurdleHit cuts speed and
 * freezes the lerp for a full period.
 */
using UnityEngine;
using AssemblyCSharp;

public class ZombieAI : MonoBehaviour {
	[HideInInspector] public	ZombieState	zombieState;
	public						int			zombieAINumber;
	public						RaceRounds.SimPlayer	mySimPlayer;
	public ZombieRun human;
	[HideInInspector] public 	float		hurdleJumpChance = 0.85f;
	private int lastSeed;
	[HideInInspector] public 	int			hurdleIndex = 0;
	[HideInInspector] public 	Hurdle[]		myVallas;
	[HideInInspector]			private float		hurdleWidth;
	
	
	//VARIABLES RUNNING IA
	[HideInInspector] public float minStamina = 0f;
	[HideInInspector] public float chargeStamina = 0f;
	[HideInInspector] public float startFullRunning400;
	[HideInInspector] public bool keepRunning;
	[HideInInspector] public float avrIA;
	
	public float simulatedTime;
	
	public bool runningPowered;
	void Start(){
		zombieState = GetComponent<ZombieState>();
		human = GameMaster.instance.GetHumanPlayer().runningBehaviour;
		lastSeed = Random.Range (0,50000);
	}
	
	public void LoadIA(){
	}
	public void LoadValues(){
	}
	
	public void InitTImes(){
		// Per-mode floor taken from IAmanager, clamped so it is never negative.
		float floor = Mathf.Max (0f, IAmanager.Instance.disciplinesFloor [(int)GameMaster.CurrentGameMode]);
		DisciplineTimes myTimes = SaveData.Instance.GetDisciplineTimes (GameMaster.instance.currentGameMode);
		float avgSpeed = myTimes.getAverageSpeed ();
		float avgSpeedLast5Times = myTimes.getAverageSpeedLastFive ();
		float avgLastRun = myTimes.getLastSpeed ();
		
		acumFaceDurationIA = 0f;
		lerpInit = 0f;
		// The first ramp target leaves out the last run, but speedAVG includes it. Example: floor
		// 8, average 9, last five 9.5, last run 10 give lerpEnd 9.5 and speedAVG 10, before the
		// curve scaling below.
		lerpEnd = Mathf.Max (floor, avgSpeed, avgSpeedLast5Times);
		
		speedAVG = Mathf.Max (floor, avgSpeed, avgSpeedLast5Times, avgLastRun);
		
		
		int playerRound = GameMaster.instance.GetHumanPlayer ().currentRound;
		float ran = Random.Range (0f, 1f);
		// The current round's curve is sampled at a uniform random point in [0,1] and scales the
		// base speed.
		speedAVG *= IAmanager.Instance.IARunningTopSpeed[playerRound].Evaluate (ran);
		
		if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint400 && playerRound == 3) {
			speedAVG *= 0.95f;
		}
		
		// The first period ramps from 0 to lerpEnd over 2 seconds. Later periods use
		// secondsToCheckInRunning.
		faceDuration = 2.0f;
	}

	/// <summary>
	/// Takes the speeds and floor directly instead of loading them. Unlike the overload above, it
	/// also multiplies by EvaluateFinal in round 3.
	/// </summary>
	public void InitTImes(float avgSpeed, float avgSpeedLast5Times, float avgLastRun, float speedFloor){
		acumFaceDurationIA = 0f;
		lerpInit = 0f;
		lerpEnd = Mathf.Max (speedFloor, avgSpeed, avgSpeedLast5Times);
		
		speedAVG = Mathf.Max (speedFloor, avgSpeed, avgSpeedLast5Times, avgLastRun);
		
		
		int playerRound = GameMaster.instance.GetHumanPlayer ().currentRound;
		float ran = Random.Range (0f, 1f);
		speedAVG *= IAmanager.Instance.IARunningTopSpeed[playerRound].Evaluate (ran);
		
		if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint400 && playerRound == 3) {
			speedAVG *= 0.95f;
		}
		
		if (playerRound == 3) {
			speedAVG *= IAmanager.Instance.EvaluateFinal();
		}
		
		faceDuration = 2.0f;
	}
	
	
	public void SetVallas(){
		if(GameMaster.CurrentGameMode==GameMaster.GameMode.hurdling110){
			switch(zombieState.mySenda)
			{
			case 0:
                myVallas =  GameMaster.instance.GetComponent<RaceMaster>().vallasSenda0;
				break;
			case 1:
                myVallas =  GameMaster.instance.GetComponent<RaceMaster>().vallasSenda1;
				break;
			case 2:
                myVallas =  GameMaster.instance.GetComponent<RaceMaster>().vallasSenda2;
				break;
			case 3:
                myVallas =  GameMaster.instance.GetComponent<RaceMaster>().vallasSenda3;
				break;
			default:
				
				break;
			}
			// Sorting by poss lets hurdleIndex walk the hurdles in track order. hurdleWidth, taken
			// from the first hurdle's collider, sets the jump trigger distance in Update.
			System.Array.Sort(myVallas,delegate(Hurdle valla1, Hurdle valla2) {return valla1.poss.CompareTo(valla2.poss);});	//ordena las vallas en base a su poss, por inercia
			hurdleWidth = myVallas[0].GetComponent<BoxCollider2D>().size.x;
			
			
		}
		
		
	}
	
	/// <summary>
	/// Reseeds the global generator with lastSeed before drawing and stores Random.seed afterwards,
	/// so jump rolls continue from their own saved seed.
	/// </summary>
	private float GetMyRandom(){
		Random.seed = lastSeed;
		float ran = Random.value;
		lastSeed = Random.seed;

		return ran;
	}
	
	public bool TryHurdleJump() {
		return GetMyRandom() < hurdleJumpChance;
	}
	
	private bool hurdleHit; //si se pega una hosta
	float acumFaceDurationIA;
	float faceDuration;
	float lerpInit;
	float lerpEnd;
	float lerpTime;
	float speedAVG;
	
	void Update () {		//GESTOR IA:	Cada faceDurationIA, recalcula la velocidad, en base a los datos del player. Al golpear, solo pierde velocidad
		
		//			ESTO ES PARA VALLAS INTELIGENTES, COMO EL SABE LA DISTANCIA, NO NECESITA EL PARAMETRO DE SALTO, ES MAS REALISTA, LA IA DECIDE QUE VALLA SALTAR,  NO HAY QUE ESPERAR A QUE LA TOQUE.
		if(GameMaster.CurrentGameMode==GameMaster.GameMode.hurdling110 &&hurdleIndex<myVallas.Length && Vector3.Distance(myVallas[hurdleIndex].transform.position,transform.position)<hurdleWidth*5){
			// The index advances whether or not the jump roll succeeds, so each hurdle gets
			// exactly one roll.
			hurdleIndex++;
			if (TryHurdleJump())
				zombieState.jumpingBehaviour.Jump();
		}
		
		// Speed is managed only while AI-controlled, in the round, playing, not cancelled and not
		// paused.
		if (zombieState.AIControlled && zombieState.IsPlayingRound() && GameMaster.isPlaying && !zombieState.cancelledEvent && !GameMaster.isPaused) {
			acumFaceDurationIA+=Time.deltaTime;
			if(acumFaceDurationIA<faceDuration){//Lerp Normal o con si choca con una valla.
				if(!hurdleHit){
					float s  = acumFaceDurationIA / faceDuration;
					// Example: lerpInit 0, lerpEnd 9.5, 1 s into a 2 s period gives 4.75. After a
					// hurdle hit this is skipped, so the penalized speed holds until the period
					// ends.
					zombieState.runningBehaviour.currentRunSpeed = Mathf.Lerp (lerpInit, lerpEnd,s);
				}
				
			}else{	//Tiempo de face penalization y configuración de nuevos valores
				hurdleHit = false;
				acumFaceDurationIA = 0f;
				faceDuration = IAmanager.Instance.secondsToCheckInRunning;
				
				float random = Random.Range(0f,1f);
				float sppedNext = 0f;
				
				// A human at the same x or further ahead counts as the AI being behind.
				if(human.gameObject.transform.position.x >= gameObject.transform.position.x){ //si la IA va por detrás
					sppedNext =speedAVG*(1+ IAmanager.Instance.IARunningSpeedLosing.Evaluate(random));
					
				}else{
					sppedNext = speedAVG * (1+ IAmanager.Instance.IARunningSpeedWinning.Evaluate(random));		//si la IA va por delante
					// Only when leading is the target capped at the human's maxRunSpeed.
					sppedNext = Mathf.Min (sppedNext, human.maxRunSpeed);
				}
				// The next ramp starts from the current speed, so there is no sudden change.
				lerpInit = zombieState.runningBehaviour.currentRunSpeed;
				lerpEnd = sppedNext;
			}
			
		}
	}
	
	public void HurdleHit(){
		hurdleHit = true;
		// Restarting the period makes the penalty last a full faceDuration before the next target
		// is chosen.
		acumFaceDurationIA = 0f;
		zombieState.runningBehaviour.currentRunSpeed *= IAmanager.Instance.hurdlePenalization;
		
	}
}
