/*
 * Holds one athlete's per-round state and wires its behaviour components to the tuning of the
 * current discipline. Awake loads the human player's profile and skeleton, or picks up the AI
 * controller for AI athletes. Reset prepares each attempt: it clears flags, moves the athlete back
 * and copies ControlPanel settings into the run, jump, vault and throw components. During play,
 * callers read the stage fields and flags, call Fault or CancelEvent, and call EndRound to store
 * the attempt's result in roundTimes, from which GetBestTime picks the best value.
 */
using UnityEngine;
using System;

public class ZombieState : MonoBehaviour {
	public int mySenda;
	public bool AIControlled;
	/// <summary>
	/// One entry per round, filled by EndRound: the race master's reported value for running events
	/// and pole vault, a computed distance for long jump. A full Reset reallocates it with zeros.
	/// </summary>
	public float[] roundTimes;
	public float[] roundDistances;
	public float lasttime;

	private float trainingratio;
	public JumpStage currentJumpStage;
	public VaultStage currentVaultStage;
	public ThrowStage currentThrowStage;

	public ZombieSkeletonAnimator zombieAnimator;
	public ZombieRun runningBehaviour;
	public ZombieJump jumpingBehaviour;
	public ZombieVault vaultingBehaviour;
	public ZombieAI zombieAI;
	public ZombieThrow throwingBehaviour;
	
	public FxManagment fxManager;
	public ControlPanel panel;

	public Vector3 startingPosition;
	
	public bool endedRace;
	public bool onFault;
	public bool cancelledEvent;
	public bool wonRace;

	public ZombieNames currentName;
	public int currentRound;
	public int lastRound;
	
	public bool longrun;
	private int currentRoundPosition;

	public AudioSource failSound;
	
	private void Awake(){
		// Only the human player loads profile data and its chosen skeleton here; AI skeletons are
		// applied from currentName in ReloadZombieSkeleton.
		if (!AIControlled) {
			ProfileData.Initialize ();
			ProfileData.SetInitialAttrValues ();
			ProfileData.SetDisciplinePerformances ();
			currentName = SaveData.Instance.CurrentZombiePlayer;
			zombieAnimator.ChangeZombie (SkeletonListMaster.Instance.getSkeletonByName (currentName));
			LoadRatio ();
		}

		
		// zombieAI stays null for the human player, so the InitZombieIATimes overloads may only be
		// called on AI-controlled athletes.
		if(AIControlled == true)
		{
			zombieAI = gameObject.GetComponent<ZombieAI>();
		}
		else
		{
			zombieAI = null;
		}
	}

	private void LoadRatio(){
		// Reads the panel's consumption ratio for the current discipline into trainingratio; Awake
		// calls this only for the human player.
		switch (GameMaster.CurrentGameMode) {
		case GameMaster.GameMode.sprint100:
		case GameMaster.GameMode.sprint400:
		case GameMaster.GameMode.hurdling110:
			trainingratio = panel.consumeRunningRatio;
			break;
		case GameMaster.GameMode.hammerThrow:
			trainingratio = panel.consumeHammeRatio;
			break;
		case GameMaster.GameMode.javelinThrow:
			trainingratio = panel.consumeJavelinRatio;
			break;
		case GameMaster.GameMode.poleVault:
			trainingratio = panel.consumeVaultRatio;
			break;
		case GameMaster.GameMode.longJump:
			trainingratio = panel.consumeJumpRatio;
			break;
		}
	}	

	public void InitZombieIATimes()
	{
		zombieAI.InitTImes();
	}

	public void InitZombieIATimes(float avgSpeed, float avgSpeedLast5Times, float avgLastRun, float speedFloor)
	{
		zombieAI.InitTImes( avgSpeed, avgSpeedLast5Times, avgLastRun, speedFloor);
	}

	public void ReloadZombieSkeleton() {
		// Only AI athletes swap skeletons here, since the human's is set in Awake; both then get
		// MoveToFeet.
		if (AIControlled) {
			zombieAnimator.ChangeZombie (SkeletonListMaster.Instance.getSkeletonByName (currentName));
		}
		zombieAnimator.MoveToFeet ();
	}

	public void Reset(bool fullReset){
		fxManager = GetComponentInChildren<FxManagment>();
		wonRace = false;
		longrun = false;
		endedRace = false;
		onFault = false;
		cancelledEvent = false;
		// A full reset starts a new match: every round value returns to zero and, for the human,
		// the best vault or throw is cleared; a partial reset keeps them for the next round.
		if (fullReset) {
			roundTimes = new float[GameMaster.RaceRoundsPerMatch];
			if (!AIControlled) {
				if (GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault) {
					vaultingBehaviour.highestVault = 0;
				} else if (GameMaster.CurrentGameMode == GameMaster.GameMode.hammerThrow || GameMaster.CurrentGameMode == GameMaster.GameMode.javelinThrow) {
					throwingBehaviour.longestThrow = 0;
				}
			}
		} 
		// lastRound must be copied before currentRound is refreshed from the race master.
		lastRound = currentRound;
		currentRound = GameMaster.GetRaceMaster.getCurrentRound();
		runningBehaviour = GetComponent<ZombieRun>();
		// ZombieJump is fetched and reset only in the two jump modes, and it must be in place
		// before the switch below writes its tuning fields.
		if (GameMaster.CurrentGameMode == GameMaster.GameMode.longJump || GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110) {
			jumpingBehaviour = GetComponent<ZombieJump>();
			jumpingBehaviour.Reset();
		} 
		if (AIControlled) {
			zombieAI.keepRunning = false;
			zombieAI.simulatedTime = 0;
			if (GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110) {
				zombieAI.hurdleIndex = 0;
			}
		}

		RelocateToStartingLine ();
		if(zombieAnimator != null){
			zombieAnimator.Reset();
		}
		// Hammer throw does not reset or retune the running component; every other mode returns it
		// to normal run mode.
		if (GameMaster.CurrentGameMode != GameMaster.GameMode.hammerThrow) {
			runningBehaviour.Reset();
			runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
		}
		// Runs only when a ZombieVault is already assigned; it is reset, the action input is
		// released, and the reference is then re-read from this object.
		if(GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault && vaultingBehaviour){
			vaultingBehaviour.Reset();
			GameMaster.instance.ActionInputReleased();
			vaultingBehaviour = GetComponent<ZombieVault>();
		}
		// For hammer throw the throwing component is reset without a null check, so it must be
		// assigned in that mode; javelin checks first.
		if(GameMaster.CurrentGameMode == GameMaster.GameMode.hammerThrow || (GameMaster.CurrentGameMode == GameMaster.GameMode.javelinThrow && throwingBehaviour)){
			throwingBehaviour.Reset();
		}
		currentJumpStage = JumpStage.Run;
		
		// Long jump, pole vault and javelin reuse the 100 m acceleration and curves, with long
		// jump taking its own top speed; hurdles add jump settings and a mid-jump deceleration,
		// and 400 m adds stamina curves.
		switch(GameMaster.CurrentGameMode){
		case GameMaster.GameMode.sprint100:
			runningBehaviour.acceleration = panel.acceleration100;
			runningBehaviour.deceleration = panel.deceleration100;
			runningBehaviour.maxRunSpeed = panel.maxRunSpeed100;
			runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
			runningBehaviour.learningCurve = panel.learningCurveRunning;
			runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;
			break;
		case GameMaster.GameMode.hurdling110:
			runningBehaviour.acceleration = panel.acceleration110;
			runningBehaviour.deceleration = panel.deceleration110;
			runningBehaviour.maxRunSpeed = panel.maxRunSpeed110;
			runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
			runningBehaviour.learningCurve = panel.learningCurveRunning;
			runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;

			runningBehaviour.decelerationDuringJumpInHurdles = panel.decelerationDuringJumpInHurdles;
			runningBehaviour.decelerationCurveDuringJumpInHurdles = panel.decelerationCurveDuringJumpInHurdles;

			jumpingBehaviour.jumpPower = panel.jumpPower110;
			jumpingBehaviour.gravity = panel.gravity110;
			jumpingBehaviour.hurdleJumpDifficulty = panel.hurdleJumpDifficulty;
			jumpingBehaviour.penalizacionPorGolpe = panel.penalizacionPorGolpe110;
			break;
		case GameMaster.GameMode.sprint400:
			runningBehaviour.acceleration = panel.acceleration400;
			runningBehaviour.deceleration = panel.deceleration400;
			runningBehaviour.maxRunSpeed = panel.maxRunSpeed400;
			runningBehaviour.staminaCurveBar = panel.staminaCurveBar;
			runningBehaviour.staminaCurvePenalty = panel.staminaCurvePenalty;
			runningBehaviour.staminaRegeneration = panel.staminaRegen;
			runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
			runningBehaviour.learningCurve = panel.learningCurveRunning;
			runningBehaviour.staminaConsume = panel.staminaConsume;
			runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;
			runningBehaviour.staminaRegenerationCurveBar = panel.staminaRegenerationCurveBar;
			break;
		case GameMaster.GameMode.longJump:
			jumpingBehaviour.longestJump = 0;
			jumpingBehaviour.jumpPower = panel.jumpPowerLong;
			jumpingBehaviour.jumpPowerCurve = panel.jumpPowerCurve;
			jumpingBehaviour.gravity = panel.gravityJump;
			jumpingBehaviour.jumpAngleBuildupRate = panel.jumpChargeBuildupRate;
			jumpingBehaviour.jumpAngleCurve = panel.jumpAngleCurve;
			jumpingBehaviour.minJumpAngle = panel.minLongJumpAngle;
			jumpingBehaviour.maxJumpAngle = panel.maxLongJumpAngle;

			runningBehaviour.acceleration = panel.acceleration100;
			runningBehaviour.deceleration = panel.deceleration100;
			runningBehaviour.maxRunSpeed = panel.maxRunSpeedJump;
			runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
			runningBehaviour.learningCurve = panel.learningCurveRunning;
			runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;
			break;
		case GameMaster.GameMode.poleVault:
			// Without a vault component nothing is tuned for pole vault, including the running
			// values.
			if(vaultingBehaviour){
				vaultingBehaviour.vaultPowerMultiplier = panel.vaultPower;
				vaultingBehaviour.vaultPowerCurveEasy = panel.powerCurveEasy;
				vaultingBehaviour.vaultPowerCurveMedium = panel.powerCurveMedium;
				vaultingBehaviour.vaultPowerCurveHard = panel.powerCurveHard;
				vaultingBehaviour.vaultPowerDuration = panel.vaultPowerDuration;
				vaultingBehaviour.jumpGravity = panel.vaultGravity;
				vaultingBehaviour.startVaultPos = panel.vaultStartPos;
				vaultingBehaviour.startJumpPos = panel.startJumpPos;
				
				runningBehaviour.acceleration = panel.acceleration100;
				runningBehaviour.deceleration = panel.deceleration100;
				runningBehaviour.maxRunSpeed = panel.maxRunSpeed100;
				runningBehaviour.learningCurve = panel.learningCurveRunning;
				runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
				runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;
			}

			break;
		case GameMaster.GameMode.javelinThrow:
			if (throwingBehaviour) {
				throwingBehaviour.throwPower = panel.throwPowerJavelin;
				throwingBehaviour.decelerateThrowSpeed = panel.decelerateThrowSpeed;
				throwingBehaviour.learningCurve = panel.learningCurveRunning;
			}
			runningBehaviour.acceleration = panel.acceleration100;
			runningBehaviour.deceleration = panel.deceleration100;
			runningBehaviour.maxRunSpeed = panel.maxRunSpeed100;
			runningBehaviour.accelerationCurve = panel.accelerationCurveRunning;
			runningBehaviour.learningCurve = panel.learningCurveRunning;
			runningBehaviour.decelerationCurve = panel.decelerationCurvePenalty;			
			break;
		case GameMaster.GameMode.hammerThrow:
			// Hammer throw sets only throwing values; the running fields keep whatever they held
			// before.
			if(throwingBehaviour){
				throwingBehaviour.throwPower = panel.throwPowerHammer;
				throwingBehaviour.spinsBeforeLock = panel.spinsBeforeLock;
				throwingBehaviour.autoFailTime = panel.hammerAutoFailTime;
				throwingBehaviour.spinAdvanceDistance = panel.hammerDistanceBeforeFail;

				throwingBehaviour.spinFailSpeedThreshold = panel.spinFailSpeedThreshold;
				throwingBehaviour.spinStartSpeedThreshold = panel.spinStartSpeedThreshold;
				throwingBehaviour.minRotationSpeed = panel.minRotationSpeed;
				throwingBehaviour.maxRotationSpeed = panel.maxRotationSpeed;
				throwingBehaviour.rotationIncrement = panel.rotationIncrement;
				throwingBehaviour.rotationDecrement = panel.rotationDecrement;
				throwingBehaviour.rotationToHammerVelocity = panel.rotationToHammerVelocity;
				throwingBehaviour.learningCurve = panel.learningCurveRunning;
			}
			break;
		}

		// Debug builds only, and only for the human athlete: a name of exactly flash or Flash sets
		// top speed to three times the 100 m value, and superman or Superman doubles it and sets
		// throw power to five times the hammer value. Equals is case-sensitive, so other spellings
		// do not match.
		if(Debug.isDebugBuild  && this.Equals(GameMaster.instance.GetHumanPlayer())){
			if(SaveData.Instance.PlayerName.Equals("flash") || SaveData.Instance.PlayerName.Equals("Flash") ){
				if(runningBehaviour){
					runningBehaviour.maxRunSpeed = panel.maxRunSpeed100 * 3;
				}
			}else if(SaveData.Instance.PlayerName.Equals("superman") || SaveData.Instance.PlayerName.Equals("Superman") ){
				if(runningBehaviour){
					runningBehaviour.maxRunSpeed = panel.maxRunSpeed100 * 2;
				}
				if(throwingBehaviour){
					throwingBehaviour.throwPower = panel.throwPowerHammer * 5;
				}
			}
		}
	}
	
	public void CancelEvent(){
		cancelledEvent = true;
	}
	public bool IsPlayingRound(){
		return GameMaster.CurrentGameState == GameMaster.GameState.Playing && !endedRace;
	}
	public bool ReachFinishLine(float xPosition){
		// Strictly greater, so standing exactly on endingLineX does not count as finished.
		return xPosition > GameMaster.GetRaceMaster.endingLineX;// The finish line must be on the same round for all zombies
	}
	public Vector2 position{
		get {
			// The implicit conversion to Vector2 drops the z coordinate.
			return transform.position;
		}
	}
	
	public void EndRound(){
		// Running events and pole vault store the race master's reported value for the current
		// round and mark the athlete finished; javelin and hammer record nothing here.
		switch(GameMaster.CurrentGameMode){
		case GameMaster.GameMode.sprint100:
		case GameMaster.GameMode.sprint400:
		case GameMaster.GameMode.hurdling110:
		case GameMaster.GameMode.poleVault:
			roundTimes[GameMaster.CurrentRaceRoundNumber] = GameMaster.GetRaceMaster.ReportEndedRace(this);
			endedRace = true;
			break;
		case GameMaster.GameMode.longJump:
			Log.D(onFault);
			// The round index is clamped to 0–4, so attempts past the fifth overwrite the last
			// slot; long jump does not set endedRace.
			int round = Mathf.Clamp(GameMaster.CurrentLongJumpRoundNumber, 0, 4);
			if (onFault) {
				// A fault scores 0 unless it is a start fault, in which case the round's earlier
				// value is left unchanged.
				if (!GameMaster.isStartFault) {
					roundTimes [round] = 0;
				}
			}else{
				// Distance from the x position: x = 49 gives (49 - 40) / 1.8 = 5.
				roundTimes[round] = (transform.position.x - 40)/1.8f;
			}
			break;
		}
	}
	
	public void RelocateToStartingLine(){
		// After a fault in a running event the athlete restarts at the landOffSet x, keeping its
		// current y and z, and is set to idle; otherwise it returns to startingPosition.
		if (GameMaster.RunningEvent) {
			if(GameMaster.GetRaceMaster.faultCount > 0){
				transform.position = new Vector3(runningBehaviour.landOffSet.position.x,transform.position.y, transform.position.z);
				zombieAnimator.Idle();
			}else{
				transform.position = startingPosition;
			}			
		} else {
			transform.position = startingPosition;
		}
	
	}
	private void EndRace(){
		
	}

	public bool isGrounded{
		get{
			// Only hurdles and long jump can leave the ground; every other mode reports grounded.
			switch(GameMaster.CurrentGameMode){
			case GameMaster.GameMode.hurdling110:
			case GameMaster.GameMode.longJump:
				return jumpingBehaviour.grounded;
			default:
				return true;
			}
		}
	}

	public bool ChargeJump(){
		return (GameMaster.CurrentGameMode == GameMaster.GameMode.longJump && currentJumpStage == JumpStage.Jump);
	}

	public void Fault(){
		onFault = true;
	}

	private void OnValidate(){
		// Caches sibling and child components in the editor whenever inspector values change.
		runningBehaviour = GetComponent<ZombieRun>();
		jumpingBehaviour = GetComponent<ZombieJump>();
		vaultingBehaviour = GetComponent<ZombieVault>();
		zombieAnimator = GetComponentInChildren<ZombieSkeletonAnimator>();
		fxManager = GetComponentInChildren<FxManagment>();
	}

	public float GetBestTime(){
		// Time events keep the lowest value and distance events the highest; rounds not yet
		// recorded still hold 0 from the full reset, which Mathf.Min would pick.
		if(!GameMaster.IsDistanceGame()){
			return Mathf.Min(roundTimes);
		}else{
			return Mathf.Max(roundTimes);
		}
	}
	public enum ExpectedInput{
		None = 0,
		Right,
		Left,
	}
	public enum JumpStage {
		Run,
		Jump,
		Air,
		Land,
	};
	public enum VaultStage {
		Run,
		Start,
		Vault,
		Air,
		Land,
		Fail,
	};
	public enum ThrowStage {
		Run,
		Spin,
		Throw,
		Air,
		Land,
	};
	public void fail(){

	}

	public enum ZombieNames {
		Otto,
		Fred,
		Kat,
		Gary,
		Candy,
		Jackie,
		Robb,
		Bones,
	};

	/// <summary>
	/// Stores the finishing place set by callers and returned by getEndPosition; nothing else in
	/// this class changes it.
	/// </summary>
	public void setEndPosition(int pos) {
		currentRoundPosition = pos;
	}

	public int getEndPosition() {

		return currentRoundPosition;

	}
}
