/*
 * Owns the zombie's horizontal speed and stamina and turns them into Rigidbody2D velocity along
 * runDirection. Update reads taps (real, A/D keys or simulated) and passes them to Accelerate. It
 * also handles sprint stamina, a low-stamina lockout and false starts during the countdown.
 * FixedUpdate applies the deceleration for the current mode, ground state and round, sets the
 * velocity, detects the finish line to end the round, and feeds speed and stamina to the animator.
 * Reset must run before each round to restore stamina, speed, race flags and the experience count
 * that scales top speed.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
public class ZombieRun : MonoBehaviour {

    public float endRaceAnimationOffset;
	public Vector2 runDirection;

	/// <summary>
	/// Only Stop and Normal change speed in FixedUpdate. In the other modes grounded speed is left
	/// as it is, and Accelerate ignores taps outside Normal.
	/// </summary>
	public enum RunMode
	{
		Start,
		Normal,
		Locked,
		Stop
	}

	public float acceleration;
	public float deceleration;
	public bool boosted; //Se controlará desde los behaviours. 
	public float finalDecelerationTime;

	public RunMode currentMode;

    public bool useMinRunSpeed;
	public float minRunSpeed;
    public float maxRunSpeed;
	public float currentRunSpeed;

	public float maxStamina;
	public float currentStamina;
    public float staminaRegeneration;
    public float decelerationDuringJumpInHurdles;
    public float staminaConsume;

	//Curva que recupera la stamina lentamente al principio, y rapida al final
    public AnimationCurve staminaCurveBar;

    //Curva que determina cuanta stamina se recupera segun la velocidad actual
    public AnimationCurve staminaRegenerationCurveBar;
    
    //Curva que influye en el consumo de stamina
    public AnimationCurve staminaCurvePenalty;

    //Curva de aceleracion, más rapida al principio. 
    public AnimationCurve accelerationCurve;

    public AnimationCurve learningCurve;

    public AnimationCurve decelerationCurve;
    public AnimationCurve decelerationCurveDuringJumpInHurdles;

    //Componentes
    public ParticleSystem dust;

	public Transform landOffSet;
	private ZombieState myState;
	private Rigidbody2D body;

	//HITOS TEMPORALES
	public bool startedRunning;

	private bool endingRace;
	private bool endedrace;

	public float StaminaRatio
	{
		get
		{
			return currentStamina/maxStamina;
		}
	}

	public float RunSpeedRatio
	{
		get
		{
            return currentRunSpeed / MaxRunSpeed;
		}
	}

    /// <summary>
    /// Effective top speed is the base value scaled by the learning curve at racesPlayed/100 and by
    /// the training penalization. For example, base 10, curve 0.8 and penalization 1 give 8. The
    /// setter writes only the base value.
    /// </summary>
    public float MaxRunSpeed
    {
        get
        {
            return maxRunSpeed*learningCurve.Evaluate(this.racesPlayed / 100f)*SaveData.Instance.TrainingPenalization;
        }

        set
        {
            maxRunSpeed = value;
        }
    }

	
	void Awake()
	{
		myState = GetComponent<ZombieState>();

		if (body == null)
		{
			body = GetComponent<Rigidbody2D>();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public bool overridePhysics;

	/// <summary>
	/// Start time and starting speed of the end-of-race ramp, where -1 means the ramp has not
	/// started.
	/// </summary>
	private float dc_start = -1;
	private float dc_start_speed = -1;

	public int racesPlayed;

    #region SimulateTape

    public bool LeftKeyUsed;
    public bool RightKeyUsed;

    #endregion

    public void Reset()
	{
		startedRunning = false;
		endingRace = false;
		endedrace = false;
		overridePhysics = false;

		currentStamina = maxStamina;
		currentRunSpeed = 0;

		dc_start = -1;

		if (body == null)
			body = GetComponent<Rigidbody2D>();
		
		body.velocity = Vector2.zero;

        // In a debug build, the player name "trained" (any case) evaluates the learning curve at 1
        // and sets the penalization to 1.
        if (Debug.isDebugBuild && SaveData.Instance.PlayerName.ToLower().Equals("trained") )
        {
            this.racesPlayed = 100;
            SaveData.Instance.TrainingPenalization = 1f;
        }
        else
        {
            // Otherwise experience is the stored round count for this discipline plus one, so zero
            // stored rounds evaluates the curve at 0.01.
            racesPlayed = SaveData.Instance.GetDisciplineTimes((int)GameMaster.CurrentGameMode).roundCount + 1;
        }

        // Only pole vault keeps the minimum-speed floor that the natural slowdown respects.
        switch (GameMaster.CurrentGameMode)
        {
            case (GameMaster.GameMode.poleVault):
                this.useMinRunSpeed = true;
                break;
            default:
                this.useMinRunSpeed = false;
                break;
        }
	}

	/// <summary>
	/// Each tap adds acceleration scaled by the acceleration curve at the tap span, the learning
	/// curve and the penalization, capped at base speed times the penalization. In the sprint, the
	/// increment and the cap are also multiplied by the stamina penalty curve, so low stamina
	/// lowers the ceiling. Taps do nothing while airborne, outside Normal mode or during the
	/// lockout.
	/// </summary>
	public void Accelerate(float spanTap)
	{
        if (lowerStaminaPenalization)
            return;
		if(myState.isGrounded && currentMode == RunMode.Normal)
		{
            if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint400)
            {
                currentRunSpeed = Mathf.Min(maxRunSpeed * SaveData.Instance.TrainingPenalization * staminaCurvePenalty.Evaluate(this.StaminaRatio), currentRunSpeed + accelerationCurve.Evaluate(spanTap / 1f) * acceleration * learningCurve.Evaluate(this.racesPlayed / 100f) * staminaCurvePenalty.Evaluate(this.StaminaRatio) * SaveData.Instance.TrainingPenalization);
            }
            else
            {
                currentRunSpeed = Mathf.Min(maxRunSpeed * SaveData.Instance.TrainingPenalization, currentRunSpeed + accelerationCurve.Evaluate(spanTap / 1f) * acceleration * learningCurve.Evaluate(this.racesPlayed / 100f) * SaveData.Instance.TrainingPenalization);
            }
		}	
	}
    /// <summary>
    /// Starts the race animation and marks the zombie as running, but only once the race master
    /// reports the race as prepared. FixedUpdate keeps calling it until then.
    /// </summary>
    public void startRaceWorkarround()
    {
        if (GameMaster.GetRaceMaster.isRacePrepared)
        {
            if (myState.zombieAnimator != null)
            {
                myState.zombieAnimator.StartRace();
            }
            startedRunning = true;
        }
    }
	public void Decelerate()
	{
		Decelerate(0.0f);
	}

	/// <summary>
	/// A nonzero amount is a rate per second; for example, 20 over a 0.02 s step removes 0.4. Zero
	/// means natural slowdown, using deceleration times the curve at the speed ratio. That slowdown
	/// is skipped while the floor applies and speed is at or below minRunSpeed, so one step can dip
	/// slightly under it. Speed never goes below 0.
	/// </summary>
	public void Decelerate(float amount)
	{
		if(amount != 0.0f)
		{
			currentRunSpeed = Mathf.Max(0.0f, currentRunSpeed - amount*Time.fixedDeltaTime);
		}
		else
		{
            if (currentRunSpeed > minRunSpeed || !useMinRunSpeed) 
			    currentRunSpeed = Mathf.Max(0.0f, currentRunSpeed - deceleration*Time.fixedDeltaTime*decelerationCurve.Evaluate(currentRunSpeed/MaxRunSpeed) );
		}
	}

    /// <summary>
    /// A linear ramp to zero from the speed at the first call. For example, starting at 10 with a
    /// duration of 2, speed is 7.5 after 0.5 s, and once the duration passes the factor clamps to
    /// 0. Only Reset clears dc_start, so every later call in the round follows the original start.
    /// </summary>
    public void DecelerateRaceEnd(float duration)
    {
        if (currentRunSpeed > 0)
        {
            if (dc_start == -1)
            {
                dc_start = Time.time;
                dc_start_speed = currentRunSpeed;
            }

            if (dc_start != -1)
            {
                currentRunSpeed = dc_start_speed * Mathf.Clamp01(1.0f - ((Time.time - dc_start) / duration));

                if (Time.time > dc_start + duration)
                {
                    dc_start_speed = -1;
                }
            }
        }
    }

    /// <summary>
    /// Removes a fraction of the current speed; for example, 0.3 at speed 10 leaves 7.
    /// </summary>
    public void SlowDown(float amount)
    {
        currentRunSpeed = Mathf.Max(0.0f, currentRunSpeed - currentRunSpeed * amount);
    }
	
    bool simulateTaps;
    bool simulateATap;

    float tapSimulateAcum;

    float tapSimulationTime = 0.12f;

    float timeAcumToPenalizateWithLowerStamina;
    bool lowerStaminaPenalization;

    float staminaToPenalizate = 10f;
    float timeToPenalizateWithLowerStamina = 3f;

	// Update is called once per frame
	void Update () 
	{
        // Subtracting the interval instead of zeroing keeps the leftover time, so simulated taps
        // average one every 0.12 s.
        if (simulateTaps)
        {
            tapSimulateAcum += Time.deltaTime;

            if (tapSimulateAcum >= tapSimulationTime)
            {
                tapSimulateAcum -= tapSimulationTime;

                simulateATap = true;
            }
        }

        // Lockout rule: stamina below 10 for 3 seconds in a row switches the lockout on for 5
        // seconds. Reaching 10 or more before then resets the count.
        if (lowerStaminaPenalization)
        {
            timeAcumToPenalizateWithLowerStamina -= Time.deltaTime;

            if (timeAcumToPenalizateWithLowerStamina <= 0)
            {
                timeAcumToPenalizateWithLowerStamina = 0;
                lowerStaminaPenalization = false;
            }
        }
        else
        {
            if (currentStamina < staminaToPenalizate)
            {
                timeAcumToPenalizateWithLowerStamina += Time.deltaTime;

                if (timeAcumToPenalizateWithLowerStamina >= timeToPenalizateWithLowerStamina)
                {
                    lowerStaminaPenalization = true;
                    timeAcumToPenalizateWithLowerStamina = 5f;
                }
            }
            else
            {
                    timeAcumToPenalizateWithLowerStamina = 0;
            }
        }


        // The used flags allow one run input per press and clear on release.
        if (Input.GetKeyDown(KeyCode.A) && !LeftKeyUsed)
        {
            GameMaster.instance.LeftRunInputPressed();
            LeftKeyUsed = true;
        }

        if (Input.GetKeyDown(KeyCode.D) && !RightKeyUsed)
        {
            GameMaster.instance.RightRunInputPressed();
            RightKeyUsed = true;
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            LeftKeyUsed = false;
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            RightKeyUsed = false;
        }
        
        if (GameMaster.isPlaying)
        {
            if (GameMaster.CurrentGameMode != GameMaster.GameMode.hammerThrow)
            {
                if (myState.IsPlayingRound())
                {
                    if (!myState.AIControlled)
                    {
                        // This parses as (simulateTaps && simulateATap) || ValidTap(). A simulated
                        // tap substitutes the fixed interval for the measured span.
                        if (simulateTaps && simulateATap || GameMaster.ValidTap())
                        {
                            GameMaster.instance.isHumanPlaying = true;

                            if (simulateTaps)
                            {
                                GameMaster.spanTap = tapSimulationTime;
                                simulateATap = false;
                            }

                            Accelerate(GameMaster.spanTap);
                            GameMaster.taps++;
                        }

                        if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint400)
                        {
                            // Drain and regeneration both apply every frame as curves of the speed
                            // ratio, so the net change is regeneration minus consumption, each
                            // step clamped to 0..maxStamina.
                            currentStamina = Mathf.Clamp(currentStamina - (staminaConsume * staminaCurveBar.Evaluate(RunSpeedRatio)) * Time.deltaTime, 0, maxStamina);
                            currentStamina = Mathf.Clamp(currentStamina + (staminaRegeneration * staminaRegenerationCurveBar.Evaluate(RunSpeedRatio)) * Time.deltaTime, 0, maxStamina);
                        }
                    }
                }
                else
                {
                    if (GameMaster.CurrentGameState == GameMaster.GameState.Countdown && !myState.onFault && !myState.AIControlled)
                    {
                        // Any run input during the countdown is a false start and flags a fault.
                        // The Accelerate call changes speed only if the zombie is grounded in
                        // Normal mode.
                        if (GameMaster.GetLeftRunInputPressed(true) || GameMaster.GetRightRunInputPressed(true))
                        {
                            Accelerate(1f);
                            myState.Fault();
                        }
                    }
                }
            }
        }   
	}

	void FixedUpdate()
	{
        if (!myState.cancelledEvent && GameMaster.isPaused == false)
        {
            if (currentRunSpeed > 0)
            {
                if (myState.isGrounded)
                {
                    if (currentMode == RunMode.Stop)
                    {
                        // A rate of MaxRunSpeed*10 stops a zombie from full speed in a tenth of a
                        // second.
                        Decelerate(this.MaxRunSpeed * 10.0f);
                    }
                    else if (currentMode == RunMode.Normal)
                    {              
                        if (!startedRunning)
                        {
                            startRaceWorkarround();
                        }

                        if (myState.IsPlayingRound())
                        {
                            if (!myState.AIControlled)
                            {
                                Decelerate();
                            }
                        }
                        else
                        {
                            // After the round, the zombie coasts to zero over
                            // finalDecelerationTime.
                            DecelerateRaceEnd(finalDecelerationTime);
                        }

                    }
                }
                else
                {
                    if (GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110)
                    {
                        float penalty = this.decelerationDuringJumpInHurdles * this.decelerationCurveDuringJumpInHurdles.Evaluate(this.RunSpeedRatio);
                        Decelerate(penalty);
                    }
                }

                // Started on every moving step, but the finishing flag makes extra starts end at
                // once.
                StartCoroutine(FinishStep());
            }

            //AQUI SE DETERMINA LA DIRECCIÓN DEL MOVIMIENTO Y SE LE APLICA VELOCIDAD. 
            if (overridePhysics)
            {
                body.velocity = Vector2.zero;
            }
            else
            {

                body.velocity = runDirection*currentRunSpeed;
            }

            if (GameMaster.RunningEvent) //Culebrilla final. 
            {
                //Workaround disparo rapido
                if (GameMaster.instance.raceMaster.isRacePrepared == false && this.transform.position.x > landOffSet.position.x)
                {
                    // Before the race is prepared, a zombie already past landOffSet is held at
                    // zero speed.
                    currentMode = RunMode.Normal;
                    this.currentRunSpeed = 0;
                }
                else
                {
                    if (myState.IsPlayingRound())
                    {
                        if (!endingRace)
                        {
                            // The ending animation starts when x plus endRaceAnimationOffset
                            // reaches the finish. The round ends only when the body's own x
                            // arrives, and only once per race.
                            if (myState.ReachFinishLine(this.transform.position.x + endRaceAnimationOffset))
                            {
                                endingRace = true;
                                if (myState.zombieAnimator != null)
                                {
                                    myState.zombieAnimator.EndingRaceAnim();
                                }
                            }
                        }

                        if (myState.ReachFinishLine(this.transform.position.x) && !endedrace)
                        {
                            Decelerate();
                            myState.EndRound();
                            endedrace = true;
                        }
                    }
                }
            }
        }
        else
        {
            body.velocity = Vector2.zero;
        }

        if (myState.zombieAnimator != null)
        {
            if (GameMaster.CurrentGameState == GameMaster.GameState.Countdown || GameMaster.CurrentGameState == GameMaster.GameState.BeforeStarting)
            {
                // During the countdown of a running event the animator gets DownCount instead of
                // Run, and speed is passed unsigned only in the other branches.
                if (GameMaster.RunningEvent)
                {
                    myState.zombieAnimator.CurrentRunSpeed = currentRunSpeed;
                    myState.zombieAnimator.CurrentStamina = currentStamina;
                    myState.zombieAnimator.DownCount();
                }
                else
                {
                    myState.zombieAnimator.CurrentRunSpeed = Mathf.Abs(currentRunSpeed);
                    myState.zombieAnimator.CurrentStamina = currentStamina;
                    myState.zombieAnimator.Run();
                }
            }
            else
            {
                myState.zombieAnimator.CurrentRunSpeed = Mathf.Abs(currentRunSpeed);
                myState.zombieAnimator.CurrentStamina = currentStamina;
                myState.zombieAnimator.Run();
            }
        }
	}

	private void FinishGame()
	{
	
	}

    bool finishing;

    public float stepsPerSecs;

    IEnumerator FinishStep()
    {
		if (!finishing && myState.isGrounded && myState.currentVaultStage == ZombieState.VaultStage.Run)
        {
            finishing = true;           
            // The interval is stepsPerSecs over the speed ratio, clamped to 0.3..0.8 s. For
            // example, 0.3 at half speed gives 0.6 s, and a ratio of 0 gives infinity, which
            // clamps to 0.8.
            yield return new WaitForSeconds(Mathf.Clamp((stepsPerSecs / this.RunSpeedRatio), 0.3f, 0.8f));
            myState.fxManager.PlayStep();

            // The counter resets only when a gasp plays, so the first step above a 0.8 ratio after
            // ten steps triggers one.
            if ((++stepCount) > 10 && this.RunSpeedRatio > 0.8f)
            {
                myState.fxManager.PlayJadeo();
                stepCount = 0;
            }

            finishing = false;
	   }
    }

    int stepCount;
}
