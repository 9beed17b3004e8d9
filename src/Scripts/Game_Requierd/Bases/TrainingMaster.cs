/*
 * Runs the tap-training scene. After the trainer intro is dismissed, a countdown starts, and the
 * player alternates left and right taps (or A and D). Each accepted tap adds to
 * trainingCompletation, scaled by tapRatioCurve of the time since the last tap, and speeds up the
 * rotating floor and the run animation. When the countdown stops, timerStoped clamps the session's
 * completion, adds it to the saved total, stores a penalization factor, resets or consumes a
 * reward, saves, and shows the completed popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrainingMaster : AbstractGameMaster {


	public HUDGroupManager hudStamina;
	public HUDGroupManager hudCountDown;

	public ZombieSkeletonAnimator animator;
	public GameObject worldFloor;
	public GameObject trainingCompletedInfo;
	public GameObject trainingFailedInfo;

	public GameObject title;

	public CountDown countDown;


	public float trainingIncreaseFactor = 0.2f;
	public float speedDecreaseFactor = 1f;
	public float speedIncreaseFactor = 1f;
	public float maxSpeed = 2f;
	public int maxTime = 10;

	private bool trainingComplete = false;
	/// <summary>
	/// Static; cleared in Start and set once the timer stops.
	/// </summary>
	public static bool hasTrained = false;

	/// <summary>
	/// Its y value is overwritten with speed on every FixedUpdate.
	/// </summary>
	public Vector3 rotationAngle;

	public int MaxTrainingsHarcorePlayers = 300;
	public int MaxTrainingGoal = 15;
	public float TrainingToAddToAHardcorePlayer = 0.05f;


    /// <summary>
    /// Keeps the first TrainingMaster that runs Start; later instances do not replace it.
    /// </summary>
    public static TrainingMaster instance;

	void Start(){
		if(!instance){
			instance = this;
		}

		animator.alwaysPlayAnimations = true;

		// The countdown's stop event is what ends the session, through timerStoped.
		countDown.timerStopped += timerStoped;
		countDown.setTotalTime(maxTime);

		openPopup (trainerIntro);
		trainingCompletedInfo.SetActive (false);
		trainingFailedInfo.SetActive (false);
		TrainingMaster.hasTrained = false;
		// The saved total from before this session is copied to a static field before the session
		// begins adding to it.
		TrainingMaster.lastTrainingCompletation = SaveData.Instance.TrainingCompletation;
		trainingCompletation = 0;
		StartCoroutine (DoSomeDummyTouches ());

		SoundManager.Instance.playMusic(SoundManager.Instance.gameMusic);

	}

	public void activateCountDown(){
        title.gameObject.SetActive(true);
        countDown.gameObject.SetActive(true);
        hudStamina.Show();
		hudCountDown.Show ();
	}

	public bool dummyTouchesOn = false;

    public Button btnLeft;
    public Button btnRight;

	/// <summary>
	/// A 2 s press/release cycle on the left and then the right button. It ends at the first check
	/// after dummyTouchesOn becomes false, which any real tap causes.
	/// </summary>
	public IEnumerator DoSomeDummyTouches(){
		while (dummyTouchesOn) {
			btnLeft.image.overrideSprite = btnLeft.spriteState.pressedSprite;
			yield return new WaitForSeconds (0.5f);
			btnLeft.image.overrideSprite =	btnLeft.spriteState.highlightedSprite;
			yield return new WaitForSeconds (0.5f);
			btnRight.image.overrideSprite = btnRight.spriteState.pressedSprite;
			yield return new WaitForSeconds (0.5f);
			btnRight.image.overrideSprite =	btnRight.spriteState.highlightedSprite;
			yield return new WaitForSeconds (0.5f);
		}
	}

    public GameObject confettis;
    public ZombieSFXManager stepsSimulator;

	private bool stoped = true;
	/// <summary>
	/// The trainingComplete guard makes the end-of-session work run once. It also stops Update and
	/// FixedUpdate from handling input and speed.
	/// </summary>
	public void timerStoped(){
		if (fingerTapping) {
			fingerTapping = false;
			FingerTapping.instance.Hide ();
		}
		if (!trainingComplete) {
			trainingComplete = true;
			animator.SetAnimation (0, ZombieAnimations.Idle001, true);
			animator.SetTimeScale(1f);
			stoped = true;
			TrainingMaster.hasTrained = true;

			stepsSimulator.stop ();

			// Taps can push completion past 1, so it is clamped before it is saved: 1.3 becomes 1.
			trainingCompletation = Mathf.Clamp(trainingCompletation, 0f, 1f);

			Train (trainingCompletation);

			Invoke ("showTrainingCompleteInfo", 0.3f);
		}
	}
	private bool leftPressed = false;

	public float tapsDif = 0;
	private float lastPressed;
	public float speed;
	public float trainingCompletation;
	public bool accelerate = false;
	public AnimationCurve trainingCurveGoal;
	public AnimationCurve tapRatioCurve;
	public AnimationCurve decelerationCurve;

	public void UpdateBarAndSpeeds(){
		// The interval uses realtimeSinceStartup, so it ignores time scale. Before the first tap
		// lastPressed is 0, so the first interval is the whole time since startup.
		tapsDif = Time.realtimeSinceStartup - lastPressed;
		// Example: if tapRatioCurve gives 0.5 for a 0.3 s interval, an increase factor of 0.2 adds
		// 0.1.
		trainingCompletation += tapRatioCurve.Evaluate(tapsDif / 1f) * trainingIncreaseFactor;
		accelerate = true;
	}

	public GameObject trainerIntro;
	public GameObject trainer;
	public static float lastTrainingCompletation = 0;

	public bool animationStarted = false;
	private bool fingerTapping = false;

	public void animationStart(){
		animationStarted = true;
		animator.SetAnimation (0, ZombieAnimations.Corre006, true);
	}

	public void leftRunButtonPressed(){
		dummyTouchesOn = false;
		// leftPressed enforces alternation. A left tap counts only if the last accepted tap was a
		// right one, or if there has been no tap yet, so repeated same-side taps are ignored.
		if (!trainingComplete && !leftPressed) {
			leftPressed = true;
			if (!animationStarted) {
				animationStart ();
			}
			UpdateBarAndSpeeds ();
			if (this.stoped) {
				this.stoped = false;
				animator.lockAnim = false;
			}
			lastPressed = Time.realtimeSinceStartup;
		}
	}

	public void rightRunButtonPressed(){
		dummyTouchesOn = false;

		// A right tap counts only directly after an accepted left tap.
		if (!trainingComplete && leftPressed) {

			leftPressed = false;
			UpdateBarAndSpeeds ();
			if (this.stoped) {
				this.stoped = false;
				animator.lockAnim = false;
			}
			lastPressed = Time.realtimeSinceStartup;
		}
	}

	public void showTrainingCompleteInfo(){
		openPopup (trainingCompletedInfo);
	}

	private float CalculateTrainingPenalization(float trainingSesionCompletation){
		// The session's completion is added to the saved total as a fraction of MaxTrainingGoal:
		// 0.6 / 15 adds 0.04.
		SaveData.Instance.TrainingCompletation += trainingSesionCompletation / MaxTrainingGoal;

		// The result is 0.9 plus 0.1 times the curve at the new total: a curve value of 0.5 gives
		// 0.95.
		float trainingToAdd = 0.9f + 0.1f * trainingCurveGoal.Evaluate (SaveData.Instance.TrainingCompletation);

		Log.D ("trainingSesionCompletation: " + trainingSesionCompletation);
		Log.D ("trainingToAdd: " + trainingToAdd);
		Log.D ("New TRaining completation: " + SaveData.Instance.TrainingCompletation);

		return trainingToAdd;
	}

	private void Train(float trainingSesionCompletation){
		SaveData.Instance.TrainingPenalization = CalculateTrainingPenalization (trainingSesionCompletation);
		Log.D ("SaveData.Instance.TrainingPenalization: " + SaveData.Instance.TrainingPenalization);


		// Only the first training resets the reward; every later one consumes a reward.
		if (SaveData.Instance.FirstTrainingFreeEnable) {
			SaveData.Instance.FirstTrainingFreeEnable = false;
			Amanda.ResetReward ();
		} else {
			Amanda.ConsumeReward ();
		}

		SaveData.Instance.Save ();
	}

	void FixedUpdate(){
	
			if (!trainingComplete) {
            // tapsDif is refreshed here only while completion is strictly between 0 and 1.
            if (trainingCompletation > 0 && trainingCompletation < 1)
            {
				tapsDif = Time.realtimeSinceStartup - lastPressed;
			} 


			rotationAngle.y = speed;
			// While the finger-tapping hint is shown, the floor turns at a fixed 0.5 on y instead
			// of following speed.
			if (fingerTapping) {
				worldFloor.transform.Rotate (new Vector3(rotationAngle.x, 0.5f, rotationAngle.z));
			} else {
				worldFloor.transform.Rotate (rotationAngle);
			}

			hudStamina.gaugeValue = trainingCompletation;
		}
	}

	public void AcceptTrainingAndExit(){
		backButtonPressed();
		backButtonPressed ();
	}

    public void SetZombieSpeed(float i)
    {
        animator.SetTimeScale(i);
    }
    void Update()
	{

		if (!trainingComplete) {

			// A tap, flagged through accelerate, adds one boost in the next frame. Otherwise speed
			// decays by decelerationCurve(speed / maxSpeed) times the factor per second, so with
			// maxSpeed 2 and speed 1 the curve is read at 0.5. Speed is then clamped to
			// 0..maxSpeed.
			if (accelerate) {
				speed += speedIncreaseFactor * tapRatioCurve.Evaluate (tapsDif / 1f);
				accelerate = false;
			} else {
				speed -= decelerationCurve.Evaluate (speed / maxSpeed) * speedDecreaseFactor * Time.deltaTime;
			}

			speed = Mathf.Clamp (speed, 0, maxSpeed);

			// While the hint is shown, the animator is not driven by speed.
			if (!fingerTapping) {
				animator.Training (speed);
			}

			if (Input.GetKeyDown (KeyCode.A)) {
				leftRunButtonPressed ();
			} else if (Input.GetKeyDown (KeyCode.D)) {
				rightRunButtonPressed();
			}

		}

	}

    void LateUpdate(){

		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) {
			// While the intro popup is open, the back keys start training just as tapping the
			// trainer does.
			if (trainerIntro.activeSelf) {
				onTapTrainer();
			} else {
				backButtonPressed ();
				backButtonPressed ();
			}
		}
	}

	public void onTapTrainer(){

		SoundManager.Instance.playButtonSFXAsync();

		closeTopPopup ();

		trainer.SetActive(true);
		activateCountDown ();
		// The hint appears only when the saved total is exactly 0 and it has never been shown; the
		// flag is set on SaveData but not saved here.
		if (SaveData.Instance.TrainingCompletation == 0 && !SaveData.Instance.HasFingerTapped) {
			FingerTapping.instance.StartTapping ();
			fingerTapping = true;
			SaveData.Instance.HasFingerTapped = true;
		}
	}
}
