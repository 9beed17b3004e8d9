/*
 * Drives the zombie's vertical motion for hurdle and long jumps in code rather than through
 * physics forces. Update only latches the S key. FixedUpdate starts a jump from that latch, the
 * middle input or the key, then integrates currentJumpY with verticalSpeed and gravity and writes
 * the result to the transform's y. Hurdle jumps simply land back on floorLevel. Long jumps also
 * trigger landing animations, judge validity against ZombieFall and end the round.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
public class ZombieJump : MonoBehaviour {

    public float hurdleJumpDifficulty = 1.0f;

	public bool jumping;
    public bool isJumpLegal;

    public AnimationCurve jumpPowerCurve;
    public AnimationCurve jumpAngleCurve;

    public float longestJump;
    public float minJumpAngle;
    public float maxJumpAngle;
    public float gravity;
    public float jumpPower;
    public float verticalSpeed;
    public float jumpAngleBuildupRate;
    public float penalizacionPorGolpe;

    public float currentJumpAngleRatio;
    public float CurrentJumpPowerRatio
    {
        get
        {
            return this.currentJumpAngleRatio;
        }
    }

    public float currentJumpY;
    public float landAnim;
    public float finalJumpAngle;

    private float floorLevel;

    //Componentes
    private ZombieState myState;
    public BoxCollider2D collisionBox;

    private bool jumpKeyDown;   // S pulsada desde el ultimo paso de fisica: no todos los frames tienen FixedUpdate
    

    void Awake()
    {
        collisionBox = GetComponent<BoxCollider2D>();
        myState = GetComponent<ZombieState>();

        // Captured once from the starting y, and every landing clamps back to it, so the object
        // must start on the ground.
        floorLevel = transform.position.y;
    }

    public void Reset()
    {
        jumping = false;
        isJumpLegal = true;
        currentJumpAngleRatio = 0;
    }

    void ApplyGravity()
    {
        // Uses fixedDeltaTime, so the rate is only right when this is called once per physics
        // step.
        verticalSpeed -= gravity * Time.fixedDeltaTime;
    }

    public void Jump()
    {
		jumping = true;
        verticalSpeed = jumpPower;
        if (myState.zombieAnimator != null)
            myState.zombieAnimator.JumpHurdle();
    }

    void FinishJump()
    {
    
    }

    public void FailLongJump()
    {
        myState.Fault();
        currentJumpAngleRatio = 0;
        myState.runningBehaviour.DecelerateRaceEnd(5);
    }

    public void LongJump()
    {
        jumping = true;
        // Rotates the unit right vector by finalJumpAngle degrees and scales it by run speed and
        // jumpPower. For example, 30 degrees, speed 10 and power 1 give a verticalSpeed of 5 and a
        // horizontal speed of about 8.66, which replaces the run speed.
        Vector2 finalVelocity = (Quaternion.Euler(0, 0, finalJumpAngle) * Vector2.right) * myState.runningBehaviour.currentRunSpeed * jumpPower;
        verticalSpeed = finalVelocity.y;
        myState.runningBehaviour.currentRunSpeed = finalVelocity.x;
        myState.zombieAnimator.StartLongJump();

        // The long jump always starts from floorLevel, whatever the current height.
        currentJumpY = floorLevel;
    }

	public bool grounded
	{
		get
		{
			return !jumping;
		}
	}

    public float jumpAngleCurveRatio
        {
            get
            {
                return jumpAngleCurve.Evaluate(currentJumpAngleRatio);
            }
        }
        
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
            jumpKeyDown = true;
    }

    void FixedUpdate()
    {
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyUp(KeyCode.F))
            {
                this.transform.position = new Vector3(38, myState.position.y, 0);
                this.myState.runningBehaviour.currentRunSpeed = 10;
            }
        }

		if(GameMaster.isPaused == false){
			//Salto de vallas
			if(GameMaster.CheckModeStatus(GameMaster.GameMode.hurdling110, GameMaster.GameState.Playing) &&  grounded && myState.AIControlled == false && !jumping)
			{
                // Only in hurdle mode while grounded. The latched flag catches presses that fell
                // between physics steps.
                if (GameMaster.GetMiddleInputPressed(true) || Input.GetKeyDown(KeyCode.S) || jumpKeyDown)
				{
					Jump();
				}
			}

			if(GameMaster.CurrentGameState == GameMaster.GameState.Playing && grounded && myState.AIControlled == false && myState.ChargeJump())
			{
                if (GameMaster.GetMiddleInput || Input.GetKey(KeyCode.S))
				{
					LongJump();
				}
			}

			//Salto de longitud        
			if(jumping && GameMaster.CurrentGameMode == GameMaster.GameMode.longJump && myState.currentJumpStage == ZombieState.JumpStage.Air)
			{
				// Position advances with the previous step's speed before gravity changes it,
				// which is an explicit Euler step.
				currentJumpY += verticalSpeed*Time.fixedDeltaTime;

				ApplyGravity();
				// This is true on every descending step inside the band, so LandLongJump can be
				// called several times before touchdown.
				if(currentJumpY <= landAnim && currentJumpY > floorLevel + 1.5f && verticalSpeed < 0)
				{
				    myState.zombieAnimator.LandLongJump();
				}
				//Fin del salto largo
				if(currentJumpY < floorLevel)
				{
					currentJumpY = floorLevel;
					jumping = false;

					// The jump is valid only when x is strictly past the fall marker; an equal x
					// counts as a failed jump.
					if(myState.position.x > GameMaster.GetLongJumpMaster.ZombieFall.position.x) //Salto válido
					{
						myState.zombieAnimator.RiseLongJump();
					}
					else //Salto inválido
					{
						myState.zombieAnimator.FailLongJump();
					}

					myState.EndRound();
				}

				Vector3 pos = transform.position;
				pos.y = currentJumpY;
				transform.position = pos;          
			}

			//Salto de vallas                              
			else if(jumping && GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110)
			{
				currentJumpY += verticalSpeed*Time.fixedDeltaTime;

				ApplyGravity();

				if(currentJumpY < floorLevel)
				{
					currentJumpY = floorLevel;
					jumping = false;
				}

				Vector3 pos = transform.position;
				pos.y = currentJumpY;
				transform.position = pos;
			}
		}
        // Cleared every physics step, paused or not, so one latched press serves at most one step.
        jumpKeyDown = false;
    }

    public void ColisionConValla()
    {
        if (!myState.AIControlled)
        {
            // SlowDown removes penalizacionPorGolpe as a fraction of the current speed; for
            // example, 0.25 at speed 8 leaves 6.
            Crash(penalizacionPorGolpe);
        }
        else
        {
            myState.zombieAI.HurdleHit();
        }
    }

    public float GetCurrentJumpHeight()
    {
        return this.currentJumpY;
    }

    public void Crash(float decelarateAmount)
    {
        myState.fxManager.PlayProtesta();
        myState.runningBehaviour.SlowDown(decelarateAmount);
    }
}
