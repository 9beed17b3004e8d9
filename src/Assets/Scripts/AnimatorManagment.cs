using UnityEngine;

public class AnimatorManagment : MonoBehaviour {
    private Animator graphicsAnimator;
	
	private bool customRotation = false;
	private Quaternion currentRotation = Quaternion.identity;
	
	//Callbacks
	public delegate void AnimationCallback();
	//Jump
	public event AnimationCallback jumpCallback;
	//Step
	public event AnimationCallback stepCallback;

	// Use this for initialization
	void Awake () {
		graphicsAnimator = GetComponentInChildren<Animator>();
	}

	//Jump event
	void FinishJump(){
		if(jumpCallback!=null){
			jumpCallback();
		}
	}
	
	void FinishStep(){
		if(stepCallback!=null){
			stepCallback();
		}
	}

	/// <summary>
	/// Rotation state is cleared only while active; an inactive object keeps any custom rotation
	/// until the next Reset while active.
	/// </summary>
	public void Reset(){
		// Sólo lanzamos los triggers si está instanciado para evitar problemas
		// con los on-off de las estelas multiples al cambiar el tipo sobredibujado en el canvas
		if(gameObject.activeInHierarchy){
			// Modes not listed fire no trigger.
			switch(GameMaster.CurrentGameMode){
			case GameMaster.GameMode.sprint100:
			case GameMaster.GameMode.sprint400:
			case GameMaster.GameMode.hurdling110:
			case GameMaster.GameMode.longJump:
			case GameMaster.GameMode.poleVault:
			case GameMaster.GameMode.javelinThrow:
				graphicsAnimator.SetTrigger("Reset");
				break;
			case GameMaster.GameMode.hammerThrow:
				graphicsAnimator.SetTrigger("HammerMode");
				break;
			}
			
			customRotation = false;
			currentRotation = Quaternion.identity;
		}
	}
	
	public void Fall(){
		graphicsAnimator.SetTrigger("Fall");
	}
	
	public void Jump(){
		graphicsAnimator.SetTrigger("Jump");
	}
	
	public void LongJump(){
		graphicsAnimator.SetTrigger("LongJump");
	}
	
	public void PoleJump(){
		graphicsAnimator.SetTrigger("PoleJump");
	}	
	
	public void EndJump(){
		graphicsAnimator.SetTrigger("Land");
	}
	
	public void Run(float speed){
		// Only Run tolerates a missing child Animator; every other method assumes Awake found one.
		if (graphicsAnimator) {
			graphicsAnimator.SetFloat ("RunSpeed", speed);
		}
	}
	
	public void StartHammerSpin(){
		graphicsAnimator.SetBool("HammerSpin", true);
		Log.D("Called HammerSpin True");
	}
	public void ReleaseHammer(){
		customRotation = false;
		graphicsAnimator.SetBool("HammerSpin", false);
		Log.D("Called HammerSpin False");
	}

	// Rotates the object locally without being overridden by animations
	public void SetRotationY(float rotation){
		customRotation = true;
		currentRotation = Quaternion.Euler(0, rotation, 0);
	}
	
	public void UpdateHammerAnimation(float spinSpeedRatio, float headingDirectionX){
		// Controlamos la velocidad de giro del martillo en función de la velocidad del mismo
		graphicsAnimator.SetFloat("HammerSpinSpeed", spinSpeedRatio);
		// Controlamos la dirección final del martillo en función de hacia donde se mueve
		graphicsAnimator.SetFloat("HammerDirection",headingDirectionX);
	}

	/// <summary>
	/// Speed is forced back to 1 every fixed step, so any other speed set elsewhere lasts only
	/// until the next step.
	/// </summary>
	void FixedUpdate(){
		if (GameMaster.isPaused) {
			graphicsAnimator.speed = 0;
		} else {
			graphicsAnimator.speed = 1;
		}
	}

	/// <summary>
	/// Runs after the Animator has posed the object this frame, so the stored rotation overwrites
	/// whatever the animation wrote.
	/// </summary>
	void LateUpdate(){
		if(customRotation){
			transform.rotation = currentRotation;
		}
	}
}
