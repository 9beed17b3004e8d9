/*
 * Runs a zombie's pole vault as a stage machine in Update. In Run it waits until the zombie passes
 * startVaultPos; in Start, the middle input or S builds vault power along the round's curve. In
 * Vault, the animation plays while the body is pushed forward; in Air, a launch velocity falls
 * under jumpGravity until the landing height, followed by Land. SetCurve sets the curve and the
 * jump position, and Reset clears flags, sizes the collider per character and lifts the pole; both
 * belong before an attempt. Pressing outside the window, or not pressing by the jump position,
 * ends in Fail.
 */
using UnityEngine;


public class ZombieVault : MonoBehaviour {
	public float		startVaultPos;
	public BoxCollider2D boxCollider;
	public 			AnimationCurve vaultPowerCurveEasy;
	public 			AnimationCurve vaultPowerCurveMedium;
	public 			AnimationCurve vaultPowerCurveHard;
	public GameObject	polePrefabMecanim;
	public GameObject	polePrefabPhys;
	public float		jumpGravity;
	public Vector2		jumpDirection;
	public bool			startedvault;
	public bool			canJump = false;

	public float		vaultPowerDuration, runToJumpMultiplier;
	public float vaultPowerMultiplier = 1f;
	
	private	float		floorLevel;
	public	float		highestVault;
	private	Vector2		airVelocity;
	private	float		vaultPowerProgress, vaultPower, runSpeedAtVault;
	private	float		startAngle, endAngle;
	private float		originalY;
	public int faultCount = 0;
	
	private Vector2		vaultAnchor;
	private Vector3		poleOffSet = new Vector3(2,2,0);
	//Nuevas refs
	public Transform zombiePlace;
	public Transform stop;
	public float startJumpPos;
	private float jumpPosition;

	
	private ZombieState myState;
	private Rigidbody2D physics;


	private Vector2	position;

	private bool animStarted = false;
	private bool correctJump = false;

	public AnimationCurve actualCurve;
	public float PowerRatio {
		get {return vaultPower;
		}
	}

	private bool noStopRunning = false;

	void Awake() {
		myState = GetComponent<ZombieState>();
		physics = GetComponent<Rigidbody2D>();
	}



	public void Reset() {
		startedvault = false;
		animStarted = false;
		canJump = false;
		correctJump = false;
		noStopRunning = false;
		myState.currentVaultStage = ZombieState.VaultStage.Run;
		// Bones gets a larger collider than every other character.
		switch (myState.currentName){
			case ZombieState.ZombieNames.Bones:
				boxCollider.offset = new Vector2(1.6f,0);
				boxCollider.size = new Vector2(6.2f,3.33884f);
				break;
			default:
				boxCollider.offset = new Vector2(1.0f,0);
				boxCollider.size = new Vector2(4.75f,1.0f);
				break;
		}


		myState.zombieAnimator.LiftPole();
	}

	public void CHEAT() {
		if (Debug.isDebugBuild) {
			myState.runningBehaviour.currentRunSpeed = myState.runningBehaviour.maxRunSpeed;
			myState.runningBehaviour.currentMode = ZombieRun.RunMode.Locked;
		}
	}

	void Update() {
		// Debug-build keys: Z locks max speed, X stops the runner, J resets the skeleton pose.
		if (Debug.isDebugBuild) {
			if (Input.GetKey(KeyCode.Z)) {
				CHEAT ();
			}

			if (Input.GetKey(KeyCode.X)) {
				myState.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
				myState.runningBehaviour.currentRunSpeed = 0;
			}

			if (Input.GetKey(KeyCode.J)) {
				myState.zombieAnimator.ZombieSkeleton.skeleton.SetToSetupPose();
			}
		}

		if (!GameMaster.CheckModeStatus(GameMaster.GameMode.poleVault, GameMaster.GameState.Playing)) {
			return;
		}

		switch (myState.currentVaultStage) {
			case ZombieState.VaultStage.Run:
				if (transform.position.x > startVaultPos) {
					StartVault ();
				}
				break;

			case ZombieState.VaultStage.Start:
				// The press window is strictly between startJumpPos and x = 40.
				if (myState.position.x>startJumpPos) {
					canJump = myState.position.x < 40f;
				} else {
					canJump = false;
				}

				if ((GameMaster.GetMiddleInput||Input.GetKey(KeyCode.S))) {
					if(canJump){	//Empieza a bajar la Curva si está en su punto
						correctJump = true;
						// Progress moves toward 5 at 1/vaultPowerDuration per second; for example,
						// duration 2 adds 0.5 per second. Run speed is re-captured every frame the
						// input is held, and running is locked.
						vaultPowerProgress = Mathf.MoveTowards(vaultPowerProgress,5,Time.deltaTime / vaultPowerDuration);
						vaultPower = actualCurve.Evaluate(vaultPowerProgress);
						runSpeedAtVault = myState.runningBehaviour.currentRunSpeed;
						myState.runningBehaviour.currentMode = ZombieRun.RunMode.Locked;
					} else {				//Fault
						GameFlowManager.QuitPauseUI ();
						// Pressing outside the window fails at once.
						myState.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;
						myState.zombieAnimator.FailVault();
						myState.currentVaultStage = ZombieState.VaultStage.Fail;
					}
				}
				
				// Past jumpPosition (34.5 after SetCurve), a correct press moves to Vault. Without
				// one, noStopRunning is set, and that branch then takes precedence: at x > 37 it
				// fails, caps speed at 2 and drops a pole, even if a press comes late.
				if (myState.position.x>jumpPosition) {
					if(noStopRunning){
						if(myState.position.x > 37f){
							GameFlowManager.QuitPauseUI ();
							//Fault
							myState.runningBehaviour.currentRunSpeed = Mathf.Min(2f,myState.runningBehaviour.currentRunSpeed);
							myState.runningBehaviour.currentMode = ZombieRun.RunMode.Normal;
							myState.zombieAnimator.FailLongJump();
							Instantiate (polePrefabMecanim, transform.position + poleOffSet,Quaternion.identity);
							myState.currentVaultStage = ZombieState.VaultStage.Fail;

						}
					}else if (correctJump) {
						myState.currentVaultStage = ZombieState.VaultStage.Vault;
						myState.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;
						startedvault = true;
					} else {
						GameFlowManager.QuitPauseUI ();
						noStopRunning = true;
					}
				}
				break;

			case ZombieState.VaultStage.Vault:
				myState.zombieAnimator.Vault ();	//Salta la Animacion
					position = physics.position;
					// The body is nudged 0.08 forward on every frame of this stage.
					position.x += 0.08f;

				if ((GameMaster.GetMiddleInput|| Input.GetKey(KeyCode.S))) {	//Mientras se mantiene el botón, si ha empezado el vault, sigue subiendo la curva
					if(myState.zombieAnimator.startedVault){
						if(startedvault){
							vaultPowerProgress = Mathf.MoveTowards(vaultPowerProgress,5,Time.deltaTime / vaultPowerDuration);
							vaultPower = actualCurve.Evaluate(vaultPowerProgress);
						}
					}
				}
				// Letting go stops power building for the rest of the vault, since startedvault is
				// not set again.
				if(!(GameMaster.GetMiddleInput|| Input.GetKey(KeyCode.S))){//Si suelta el botón, el boost deja de actuar. (PARA NO LLEVAR ESTE VAULT HASTA EL SALTO SI YA HA ACABADO DE LANZARSE)
					if(startedvault){
						startedvault = false;
					}
				}
				physics.MovePosition( position );
				
				// Once the animator's startedVault clears, a physics pole is spawned and the
				// zombie enters Air.
				if (!myState.zombieAnimator.startedVault) {   //Si ha terminado el anim, creará el prefab de "polePhys" que limiará en su vuelo, como si estuviera cogido de verdad
					Instantiate (polePrefabPhys, transform.position, Quaternion.Euler(new Vector3(0,0,100)));
					myState.currentVaultStage = ZombieState.VaultStage.Air;
					//Teletransporte hacia delante
					physics.MovePosition(physics.position + new Vector2(0.2f,0));
					//Lanzar.
					airVelocity = jumpDirection.normalized * runSpeedAtVault * runToJumpMultiplier * vaultPower * vaultPowerMultiplier;
					myState.zombieAnimator.Vault();					
				}
				break;

			case ZombieState.VaultStage.Air:
				myState.zombieAnimator.VaultReleasePole();
				// Gravity is applied per second. Past the apex, the animation slows to 0.6.
				airVelocity.y -= jumpGravity * Time.deltaTime;
				position = physics.position;
				
				if(airVelocity.y<0){
					myState.zombieAnimator.SetTimeScale(0.6f);
				}
				Vector2 vAux = airVelocity * Time.deltaTime;

				// If the next step would take zombiePlace below stop, y snaps to stop and x shifts
				// by vAux.x scaled by (position.y - floorLevel)/vAux.y.
				if(zombiePlace.position.y + vAux.y < stop.position.y){
					float distance = (position.y - floorLevel) / vAux.y;
					position.x += (vAux.x * distance);
					position.y = stop.position.y;
					myState.currentVaultStage = ZombieState.VaultStage.Land;
					myState.runningBehaviour.currentMode = ZombieRun.RunMode.Stop;
				}else{
					// In the air, x advances a fixed 0.05 per frame; only y follows the velocity.
					position.x += 0.05f;
					position.y += vAux.y;
				}
				
				physics.MovePosition(position);
				break;
			case ZombieState.VaultStage.Land:
				if (animStarted == false)
				{
					animStarted = true;
				}
				break;
		}
	}
	
	public void HitBar() {
		// Touching the bar is a fault only while airborne.
		if (myState.currentVaultStage == ZombieState.VaultStage.Air) {
			myState.Fault();
		}
	}

	public void SetCurve(int round){
	
		jumpPosition = 34.5f;
		// Rounds 0–2 use the easy curve, 3–5 the medium curve, and 6 and above the hard curve.
		if (round<3) {
			actualCurve = vaultPowerCurveEasy;
		} else if (round < 6) {
			actualCurve = vaultPowerCurveMedium;
		} else {
			actualCurve = vaultPowerCurveHard;
		}

	}

	private void StartVault() {
		myState.zombieAnimator.StartVault();
		myState.currentVaultStage = ZombieState.VaultStage.Start;
		
		// floorLevel is recorded here for the landing calculation, and the power is cleared for
		// the new attempt.
		floorLevel = physics.position.y;
		
		vaultPowerProgress = 0;
		vaultPower = 0;
	}
}
