using UnityEngine;

/// <summary>
/// This script controls your Zombies animations. Feel free to change here whatever animation you want
/// </summary>

public class ZombieSkeletonAnimator : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation ZombieSkeleton;  //Get the skeletonAnimation Component
    public ZombieState zombistate; //The brain of the zombie
    public bool alwaysPlayAnimations = false; //Useful for development purposes only

    public Vector2 multiLaneOffset; //Offset for the zombie when running in a lane
    public Vector2 singleLaneOffset; //Offset for single lane games ex : Long Jump / Javelin / Hammer
    public Vector2 poleVaultOffset; //Offset for the vault animator

    public float CurrentStamina;
    public float CurrentRunSpeed; //The most important variable received from the brain of the zombie. Here he receives his running speed to animate, and do some other things
    

    public float MaxTimeAnim; //MaxTimeAnim & MinTimeAnim are the max and min running speed the zombie animations can visually get
    public float MinTimeAnim; // These are set manually on each scene
	public ZombieAnimations CurrentAnimation; //Enum with all animations (ZombieAnimations.cs)
    public bool terminoCarrera; //Know its position on the race!
    public bool lockAnim = false;  //lock anim locks the animations
    bool reversed; //ignore this its old code
    public bool startedVault; // started vault
    bool throwed; //throw flag
    bool walking; //walk flag

    /// <summary>
    /// ChangeZombie adds these handlers again, since Initialize(true) rebuilds the animation state.
    /// </summary>
    void Start()
    {
        //Add an event for each spine animation completes his loop. when one completes -> handleAnimation is called with the completed animation as a param
        ZombieSkeleton.state.Complete += HandleAnimation;
        //Add an event for each spine animation has an event inside. when one event is called -> handleEvents is called with the event as a param
        ZombieSkeleton.state.Event += HandleEventsSpine;
    }

    //We must move each zombie to feet manually, because of the size of the spine. Each zombie has a offset depending the type
    public void MoveToFeet()
    {
        // These are base offsets for four zombies; the others keep their inspector x.
        switch (zombistate.currentName)
        {
            case ZombieState.ZombieNames.Kat:
                multiLaneOffset.x = -0.17f;
                break;
            case ZombieState.ZombieNames.Otto:
                multiLaneOffset.x = -0.16f;
                break;
            case ZombieState.ZombieNames.Robb:
                multiLaneOffset.x = -0.23f;
                break;
            case ZombieState.ZombieNames.Candy:
                multiLaneOffset.x = 0.28f;
                break;
        }

        // In sprint100, or for Gary in any running event, these values override the ones above.
        // Robb's x becomes -0.26 and Bones also gets one.
        if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint100 || (zombistate.currentName == ZombieState.ZombieNames.Gary && GameMaster.RunningEvent))
        {
            switch (zombistate.currentName)
            {
                case ZombieState.ZombieNames.Kat:
                    multiLaneOffset.x = -0.17f;
                    break;
                case ZombieState.ZombieNames.Otto:
                    multiLaneOffset.x = -0.16f;
                    break;
                case ZombieState.ZombieNames.Candy:
                    multiLaneOffset.x = 0.28f;
                    break;
                case ZombieState.ZombieNames.Robb:
                    multiLaneOffset.x = -0.26f;
                    break;
                case ZombieState.ZombieNames.Bones:
                    multiLaneOffset.x = 0.17f;
                    break;
				// Gary's x is -0.28 in sprint400 and hurdling, and -0.18 otherwise.
				case ZombieState.ZombieNames.Gary:
					if(GameMaster.CurrentGameMode ==GameMaster.GameMode.sprint400 || GameMaster.CurrentGameMode ==GameMaster.GameMode.hurdling110 )
						multiLaneOffset.x = -0.28f;
					else
					multiLaneOffset.x = -0.18f;
                    break;


            }
        }
        // Only x is changed here; y stays as set in the inspector.
        transform.localPosition = multiLaneOffset;

    }

    //We must use change to cancel out events for each state. The change and modification in code its mandatory for each change
    public void ChangeZombie(Spine.Unity.SkeletonDataAsset data)
    {
        ZombieSkeleton.skeletonDataAsset = data;
        ZombieSkeleton.Initialize(true);
        ZombieSkeleton.state.Complete += HandleAnimation;
        ZombieSkeleton.state.Event += HandleEventsSpine;
    }


	public void freezeAnimations(){
		// While frozen, lockAnim makes SetAnimation do nothing, so Run can't replace the pose.
		ZombieSkeleton.timeScale = 0;
		lockAnim = true;
	}
	public void UnfreezeAnimations(){
		ZombieSkeleton.timeScale = 1;
		lockAnim = false;		
	}

    //Old code of reverse. Ignore it.
    public void ReverseAnimation()
    {
        reversed = true;
        // This negates whatever scale is set; isReversed reads only its sign.
        ZombieSkeleton.timeScale *= -1;
    }

    bool isReversed()
    {
        if (ZombieSkeleton.timeScale < 0)
            return true;
        else
            return false;
    }


    /// This function is the important one! ignore the others for now.
    /// This function animates a total reset in the zombify and make him ready for another race. How? we use a combination of SetAnimation plus lockAnim and timeScale
    public float GetTimeScale()
    {
        return ZombieSkeleton.timeScale;
    }

    public void Reset()
    {
        ZombieSkeleton.timeScale = 1;
        // Hurdling skips the bone reset, but the full setup pose below still runs.
        if (GameMaster.CurrentGameMode != GameMaster.GameMode.hurdling110)
            ZombieSkeleton.skeleton.SetBonesToSetupPose();
        ZombieSkeleton.skeleton.SetToSetupPose();
        throwed = false;
        // These stop the delayed Won or Lost calls from HandleAnimation, so they can't fire after
        // a reset.
        CancelInvoke("Won");
        CancelInvoke("Lost");
        CancelInvoke("ganoPole");
        CancelInvoke("perdioPole");
        terminoCarrera = false;
        reversed = false;
        startedVault = false;
        walking = false;
        switch (GameMaster.CurrentGameMode)
        {
            case GameMaster.GameMode.sprint100:
            case GameMaster.GameMode.sprint400:
            case GameMaster.GameMode.hurdling110:
                lockAnim = false;
                SetAnimation(0, ZombieAnimations.Idle001, true);
                transform.localPosition = multiLaneOffset;
                break;
            case GameMaster.GameMode.longJump:
                lockAnim = false;
                SetAnimation(0, ZombieAnimations.Idle001, true);
                transform.localPosition = singleLaneOffset;
                break;
            case GameMaster.GameMode.poleVault:

                lockAnim = false;
                SetAnimation(0, ZombieAnimations.IdleGarrocha022, true);
                transform.localPosition = poleVaultOffset;
                break;
            case GameMaster.GameMode.javelinThrow:

                lockAnim = false;
                SetAnimation(0, ZombieAnimations.IdleJabalina019, true);
                transform.localPosition = singleLaneOffset;
                break;
            case GameMaster.GameMode.hammerThrow:
                // The hammer idle is set and then locked. Run skips hammer throw, so only the
                // hammer calls below change it.
                ZombieSkeleton.timeScale = 1;
                lockAnim = false;
                SetAnimation(0, ZombieAnimations.IdelMartillo031, true);
                lockAnim = true;
                transform.localPosition = singleLaneOffset;
                break;
            default:

                break;

        }
    }

    /// <summary>
    /// This function deals with translating events created in the spine editor to c# events.
    /// When one Event on the spine happens, this function is triggered and do our decisions
    /// </summary>
    /// <param name="anim">The animation who have the spine events</param>
    /// <param name="trackindex">The trackIndex of the animation, ignore it</param>
    /// <param name="e">The spine Event that was triggered</param>
    public void HandleEventsSpine(Spine.AnimationState anim, int trackindex, Spine.Event e)
    {
        // throwed makes Run use the plain run or idle animations instead of the javelin ones.
        if (e.Data.name == "throwend")
        {

            throwed = true;
            ZombieSkeleton.timeScale = 0.6f;
            lockAnim = false;
            SetAnimation(0, ZombieAnimations.Corre006, false);

        }
        // The animation is changed while briefly unlocked, then locked again, so Run can't replace
        // it.
        if (e.Data.name == "riseend")
        {

            lockAnim = false;
            SetAnimation(0, ZombieAnimations.Corre006, false);
            lockAnim = true;

        }
    }


    /// <summary>
    /// This function deals with an animation, when it completes its loop.
    /// when one Animation is completed, this function is called and we trigger our decisions 
    /// with the correct variables (booleans etc)
    /// </summary>
    /// <param name="anim">The animation that completes</param>
    /// <param name="trackindex">The track it belongs, just ignore</param>
    /// <param name="loopcount">How many loops? again ignore this its just a spine stuff</param>
    public void HandleAnimation(Spine.AnimationState anim, int trackindex, int loopcount)
    {

        // This switches on CurrentAnimation, the last animation requested, not on the one that
        // completed.
        switch (CurrentAnimation)
        {
            
            case ZombieAnimations.SeAgachaPreparadoCarrera002:
                // The crouch ends in the held ready pose. It stays locked until DownCount or
                // StartRace unlocks it.
                SetAnimation(0, ZombieAnimations.PreparadoCarrera003, true);
                lockAnim = true;
                break;
            case ZombieAnimations.Pierde012:
                // The call is delayed by a second; Reset cancels it.
                Invoke("Lost", 1);
                break;
            case ZombieAnimations.Celebra013:
                Invoke("Won",1);

                break;
            case ZombieAnimations.FinalizaCarreraMeta010:

                lockAnim = false;
                break;
            // walking makes the sprint branch of Run use the walk instead of the run.
            case ZombieAnimations.FinalizaCarreraDesaceleracion011:

                lockAnim = false;
                walking = true;
                break;
            case ZombieAnimations.SaltoVallas009:

                lockAnim = false;
                SetAnimation(0, ZombieAnimations.Corre006, true);
                break;
            case ZombieAnimations.LargadaCarrera004:

                lockAnim = false;
                SetAnimation(0, ZombieAnimations.Corre006, true);
                break;
            case ZombieAnimations.Corre006:

                lockAnim = false;

                break;
            // These completions don't unlock, so the pose stays until an explicit call unlocks it.
            case ZombieAnimations.CaidaSaltoLargo016:
                break;
            case ZombieAnimations.SelevantaPierdeGarrocha029:
                break;
            case ZombieAnimations.ImpulsoGarrochaFallido030:
                break;
            case ZombieAnimations.ImpulsoCarreraGarrocha024:
                lockAnim = false ;
                SetAnimation(0, ZombieAnimations.LevantadaCarreraGarrocha025, true);
                break;
            case ZombieAnimations.LanzamientoMartillo035:
                lockAnim = false;
                break;
            case ZombieAnimations.LanzaJabalina021:
                throwed = true;
                lockAnim = false;
                break;
            // After the push comes the single fall animation, locked.
            case ZombieAnimations.ImpulsoGarrocha026:

                lockAnim = false;
                startedVault = false;
                SetAnimation(0, ZombieAnimations.CaidaGarrocha027, false);
                lockAnim = true;
                break;
			// Everything else unlocks on completion, except these four, which stay locked.
			default:
				if (CurrentAnimation!=ZombieAnimations.CaidaGarrocha027 && CurrentAnimation!=ZombieAnimations.FallidoSaltoLargo018
					&& CurrentAnimation!=ZombieAnimations.ImpulsoGarrocha026 && CurrentAnimation!=ZombieAnimations.LevantadaCarreraGarrocha025) {
					lockAnim = false;
				}
				break;

        }
	

    }

    public void DownCount()
    {
        lockAnim = false;
        ZombieSkeleton.timeScale = 1;
        // Before the race is prepared, the zombie walks when faster than 0.3 and idles otherwise.
        if (!GameMaster.instance.raceMaster.isRacePrepared)
        {
            if (CurrentRunSpeed > 0.3f)
                SetAnimation(0, ZombieAnimations.Camina005, true);
            else
                SetAnimation(0, ZombieAnimations.Idle001, true);
        }
        else
        {
            // The check stops the crouch from restarting once the ready pose is reached.
            if (CurrentAnimation != ZombieAnimations.PreparadoCarrera003)
            {
                ZombieSkeleton.timeScale = 1f;
                SetAnimation(0, ZombieAnimations.SeAgachaPreparadoCarrera002, false);
                
            }
        }



    }
    ///
    /// These Are The Most Important functions of the zombie!
    ///  He runs!
    public void Run()
    {
        // Run does nothing while locked, while landing a vault, or in hammer throw. SetAnimation
        // won't restart the same animation, so repeated calls only adjust timeScale.
        if (!lockAnim && zombistate.currentVaultStage != ZombieState.VaultStage.Land && GameMaster.CurrentGameMode != GameMaster.GameMode.hammerThrow)
        {
            if (zombistate.isGrounded && GameMaster.CurrentGameState == GameMaster.GameState.Playing)
            {



                //POLE VAULT -> Get the SkelethonAnimation component from the zombie that is running. Set the Animation ZombieState.Run,  for the correct velocity           
                if (GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault)
                {
                    if (startedVault)
                    {
                        SetAnimation(0, ZombieAnimations.LevantadaCarreraGarrocha025, true);
                        // The scale is speed / 5, clamped: speed 4 with a Min of 0.5 and Max of
                        // 1.2 gives 0.8.
                        ZombieSkeleton.timeScale = Mathf.Clamp(CurrentRunSpeed / 5, MinTimeAnim, MaxTimeAnim);
                    }
                    else
                    {
                        // Between 0.3 and 0.5 neither branch runs, so the previous animation
                        // carries on.
                        if (CurrentRunSpeed < 0.3f)
                        {
                            SetAnimation(0, ZombieAnimations.IdleGarrocha022, true);
                        }

                        else
						if(CurrentRunSpeed > 0.5f)
                        {
                            SetAnimation(0, ZombieAnimations.CorreGarrocha023, true);
                            ZombieSkeleton.timeScale = Mathf.Clamp(CurrentRunSpeed / 5, MinTimeAnim, MaxTimeAnim);
                        }
                    }
                }
                //JAVELIN THROW 
                else if (GameMaster.CurrentGameMode == GameMaster.GameMode.javelinThrow)
                {
                    // At exactly 0.3 neither branch runs.
                    if (CurrentRunSpeed < 0.3f)
                    {
                        ZombieSkeleton.timeScale = 1f;
                        if (throwed)
                        {
                            SetAnimation(0, ZombieAnimations.Idle001, true);
                        }
                        else
                        {
                            SetAnimation(0, ZombieAnimations.IdleJabalina019, true);
                        }
                    }
                    else if (CurrentRunSpeed > 0.3f){
                        float total = CurrentRunSpeed / 5;
                        if (throwed)
                        {
                            SetAnimation(0, ZombieAnimations.Corre006, true);
                        }
                        else
                        {
                            SetAnimation(0, ZombieAnimations.CorreJabalina020, true);
                        }
                        if (total < MinTimeAnim)
                        {
                            ZombieSkeleton.timeScale = MinTimeAnim;
                        }
                        else if (total > MaxTimeAnim)
                        {
                            ZombieSkeleton.timeScale = MaxTimeAnim;
                        }
                        else
                        {
                            ZombieSkeleton.timeScale = total;
                        }
                    }
                }
                //LONG JUMP -> Get the SkelethonAnimation component from the zombie that is running. Set the Animation ZombieState.Run,  for the correct velocity
                else if (GameMaster.CurrentGameMode == GameMaster.GameMode.longJump)
                {
                    // From 6 up, unless the zombie is above 7 with longrun, nothing changes. Under
                    // 0.5 it idles; between 0.5 and 6 it runs.
                    if (CurrentRunSpeed < 0.5f)
                    {
                        ZombieSkeleton.timeScale = 1f;
                        SetAnimation(0, ZombieAnimations.Idle001, true);
                    }
                    else
                        if (CurrentRunSpeed > 7 && zombistate.longrun)
                        {
                            ZombieSkeleton.timeScale = 1f;
                            SetAnimation(0, ZombieAnimations.CarreraSaltoLargo014, true);
                        }
                        else
                            if (CurrentRunSpeed < 6)
                            {

                                float total = CurrentRunSpeed / 5;

                                SetAnimation(0, ZombieAnimations.Corre006, true);
                                if (total < MinTimeAnim)
                                {
                                    ZombieSkeleton.timeScale = MinTimeAnim;
                                }
                                else if (total > MaxTimeAnim)
                                {
                                    ZombieSkeleton.timeScale = MaxTimeAnim;
                                }
                                else
                                {
                                    ZombieSkeleton.timeScale = total;
                                }

                            }
                }
				else if (GameMaster.CurrentGameMode == GameMaster.GameMode.sprint400)
				{
					if (CurrentRunSpeed < 0.3f && CurrentAnimation!=ZombieAnimations.PreparadoCarrera003)
					{
						ZombieSkeleton.timeScale = 1f;
						// If this zombie is stopwatch[0] it celebrates. If it finished without
						// wonRace after round 0 it loses; otherwise it idles.
						if (terminoCarrera && GameMaster.GetRaceMaster.stopwatch[0]==zombistate)
						{
							Won();
						}
                        else if (!zombistate.wonRace && terminoCarrera && GameMaster.GetRaceMaster.currentRound>0)
						{							
							Lost();
						}
						else
						{
							SetAnimation(0, ZombieAnimations.Idle001, true);
						}
					}
					else if (CurrentRunSpeed > 0.3f)
					{
						float total = CurrentRunSpeed / 5;
						// Stamina of 10 or less switches to the tired run.
						if (CurrentStamina>10)
							{
							SetAnimation(0, ZombieAnimations.Corre006, true);
						}
						else if (CurrentStamina <= 10)
						{
							SetAnimation(0, ZombieAnimations.CorreAgotado007, true);
						}
						if (CurrentAnimation != ZombieAnimations.CorreEnergizado008)
						{
							if (total < MinTimeAnim)
							{
								ZombieSkeleton.timeScale = MinTimeAnim;
							}
							else if (total > MaxTimeAnim)
							{
								ZombieSkeleton.timeScale = MaxTimeAnim;
							}
							else
							{
								ZombieSkeleton.timeScale = total;
							}
						}
					}


				}
                //SPRINT 100 OR HURDLING 110 -> 
				else if (zombistate.isGrounded)
				{
					if (CurrentRunSpeed < 0.4f && CurrentAnimation != ZombieAnimations.PreparadoCarrera003) {
						ZombieSkeleton.timeScale = 1;
						if (zombistate.endedRace && terminoCarrera && GameMaster.GetRaceMaster.stopwatch[0]==zombistate) {
							ZombieSkeleton.timeScale = -0.7f;
							Won ();            
						} else if (zombistate.endedRace && terminoCarrera && !zombistate.wonRace && GameMaster.GetRaceMaster.currentRound>0) {
							ZombieSkeleton.timeScale = -0.7f;
							Lost ();
						} else {
							
							SetAnimation (0, ZombieAnimations.Idle001, true);

						
					}
					}
				else
				{
					// The zombie runs when faster than 3 or still before x 3, so it doesn't walk
					// out of the start. At exactly 3 past that point nothing changes.
					if ((CurrentRunSpeed > 3 || zombistate.position.x < 3) && CurrentAnimation != ZombieAnimations.PreparadoCarrera003)
						{
								ZombieSkeleton.timeScale = Mathf.Clamp(CurrentRunSpeed / 5, MinTimeAnim, MaxTimeAnim);
								if (!walking)
								{
									SetAnimation(0, ZombieAnimations.Corre006, true);
								}
								else
								{
									SetAnimation(0, ZombieAnimations.Camina005, true);
								}
						}
                        else if (CurrentRunSpeed < 3 && CurrentRunSpeed > 0.4f)
						{

						// The walk uses speed / 10 with a floor of Min + 0.3. Speed 2 gives 0.2,
						// which is raised to that floor.
						ZombieSkeleton.timeScale = Mathf.Clamp(CurrentRunSpeed / 10, MinTimeAnim + 0.3f, MaxTimeAnim);
						SetAnimation(0, ZombieAnimations.Camina005, true);
					}
				}
                }
			}
		}
	}

    public void PoleJump(){
    }

    public void StartRace()
    {
        switch (GameMaster.CurrentGameMode)
        {
            case GameMaster.GameMode.sprint100:
			case GameMaster.GameMode.sprint400:
			case GameMaster.GameMode.hurdling110:               
                    // The start is played at 1.3 and locked. HandleAnimation switches to the run
                    // when it completes.
                    ZombieSkeleton.timeScale = 1.3f;
                    lockAnim = false;
                    SetAnimation(0, ZombieAnimations.LargadaCarrera004, false);
                    lockAnim = true;
                break;
            case GameMaster.GameMode.longJump:
                break;
            case GameMaster.GameMode.poleVault:
                ZombieSkeleton.timeScale = 1f;
                lockAnim = false;
                SetAnimation(0, ZombieAnimations.IdleGarrocha022, false);
                break;
            case GameMaster.GameMode.javelinThrow:
                break;
            case GameMaster.GameMode.hammerThrow:
                break;
        }
    }
	public void DemoAutoRun(){
		SetAnimation (0, ZombieAnimations.Corre006, true);
	}
    public void EndRace()
    {
        // Run's win and lose checks wait for this flag. Won and Lost clear it, so each fires once.
        terminoCarrera = true;
        
        
    }
    public void EndingRaceAnim()
    {
        // The finish-line animation plays only when faster than 6 and not on the tired run.
        if (CurrentRunSpeed > 6 && CurrentAnimation != ZombieAnimations.CorreAgotado007)
        {
            lockAnim = false;
            ZombieSkeleton.timeScale = 1f;
            SetAnimation(0, ZombieAnimations.FinalizaCarreraMeta010, false);
            lockAnim = true;
        }
    }
	
	public void Idle(){
		lockAnim = false;
		SetAnimation(0, ZombieAnimations.Idle001, true);
		lockAnim = true;
	}
    public void RiseLongJump()
    {
        lockAnim = false;
		// Idle runs half a second later; it unlocks itself, sets the idle and locks again.
		Invoke ("Idle", 0.5f);
        ZombieSkeleton.timeScale = 0.8f;
        SetAnimation(0, ZombieAnimations.SelevantaSaltoLargo017, false);
        lockAnim = true;
    }

    public void FailLongJump()
    {
        ZombieSkeleton.timeScale = 1f;
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.FallidoSaltoLargo018, false);
        lockAnim = true;
    }

    public void StartLongJump()
    {
        ZombieSkeleton.timeScale = 1f;
        SetAnimation(0, ZombieAnimations.DespegueSaltoLargo015, false);
        lockAnim = true;
    }

    public void LandLongJump()
    {
        
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.CaidaSaltoLargo016, false);
        lockAnim = true;
    }
    public void JumpHurdle()
    {
        lockAnim = false;
        ZombieSkeleton.timeScale = 1.5f;
        SetAnimation(0, ZombieAnimations.SaltoVallas009, false);
        lockAnim = false;
    }

    public void ThrowJavelin()
    {
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.LanzaJabalina021, false);
        lockAnim = true;
    }
    public void BeginHammerSpin()
    {
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.InicioLanzamientoMartillo032, true);
        lockAnim = true;

    }
    public void HammerCrouch()
    {
        lockAnim = false;
        Log.D(  ZombieSkeleton.timeScale);
        // The current scale is slowed to 60%: 1.5 becomes 0.9.
        ZombieSkeleton.timeScale = ZombieSkeleton.timeScale *0.6f;
		Log.D(  ZombieSkeleton.timeScale);
        SetAnimation(0, ZombieAnimations.GiroAgachadoMartillo034, true);
        lockAnim = true;
    }
    public void HammerThrow()
    {
        lockAnim = false;
        ZombieSkeleton.timeScale = 1.6f;
        SetAnimation(0, ZombieAnimations.LanzamientoMartillo035, false);
        lockAnim = true;
    }

    public void FailHammer()
    {
        lockAnim = false;
        ZombieSkeleton.timeScale = 1f;
        SetAnimation(0, ZombieAnimations.FallidoMartillo036, false);
        lockAnim = true;
    }
    public void StartVault()
    {
        startedVault = true;
    }
    

    public void LiftPole()
    {
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.IdleGarrocha022, false);
    }

    public void Vault()
    {
		
        ZombieSkeleton.timeScale = 1;
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.ImpulsoGarrocha026, false);
        lockAnim = true;
    }

    public void FailVault()
    {
        lockAnim = false;
        ZombieSkeleton.timeScale = 1f;
        SetAnimation(0, ZombieAnimations.ImpulsoGarrochaFallido030, false);      
        lockAnim = true;
    }

    public void VaultReleasePole()
    {
        lockAnim = false;
        SetAnimation(0, ZombieAnimations.CaidaGarrocha027, false);
        // A scale of 0.02 all but holds the fall pose.
        ZombieSkeleton.timeScale = 0.02f;
        lockAnim = true;
    }

    public void LostPole()
    {
       
		lockAnim = false;
		SetAnimation (0, ZombieAnimations.SelevantaPierdeGarrocha029, false);
		lockAnim = true;
       
		
    }
    
    
    public void WonPole()
    {

		lockAnim = false;
		SetAnimation (0, ZombieAnimations.SelevantaCelebraGarrocha028, false);
		lockAnim = true;
       
    }
	public void Won(){
        
        ZombieSkeleton.timeScale = 0.6f;
        terminoCarrera = false;
		lockAnim = false;
		// overlap is true, so the celebration restarts even if it is already the current
		// animation.
		SetAnimation (0, ZombieAnimations.Celebra013, false, true);
		lockAnim = true;
	}

	public void Lost(){
        
        ZombieSkeleton.timeScale = 0.6f;
        terminoCarrera = false;
		lockAnim = false;
		SetAnimation (0, ZombieAnimations.Pierde012, false, true);
		lockAnim = true;
	}

    public void FixedUpdate()
    {
        if (!alwaysPlayAnimations)
        {
            // This sets the state's own TimeScale, separate from the skeleton's, so pausing keeps
            // the speed scale that Run chose.
            if (GameMaster.isPaused || GameFlowManager.CurrentFlowStatus == GameFlowManager.FlowStatus.Stop)
            {

                ZombieSkeleton.state.TimeScale = 0;
            }
            else
            {
                ZombieSkeleton.state.TimeScale = 1;
            }
        }
        else
        {
            ZombieSkeleton.state.TimeScale = 1;
        }
    }


    // This functions deals with setting the animation for a track. 
	public void SetAnimation(int track, ZombieAnimations anim, bool Loop)
    {
        // While lockAnim is set nothing changes. That is why forced animations unlock first and
        // lock after. The same animation is never restarted.
        if (!lockAnim)
        {
            if (CurrentAnimation != anim)
            {
                ZombieSkeleton.state.SetAnimation(track, anim.ToString(), Loop);
            }
            CurrentAnimation = anim;
        }
        
    }
	/// <summary>
	/// With overlap false only CurrentAnimation changes, and nothing is played.
	/// </summary>
	public void SetAnimation(int track, ZombieAnimations anim, bool Loop, bool overlap)
    {
        if (!lockAnim)
        {
         
          if (overlap)
            {
                ZombieSkeleton.state.SetAnimation(track, anim.ToString(), Loop);
            }
            CurrentAnimation = anim;
        }

    }

	/// <summary>
    /// Another important function! This function receives a value, and set the timeScale for each animation to casually match the speed of the animation with the running speed
    /// For example, if you run at 1 meter/s, we must match the animation to 1 meter/s too! this function does exactly this;
    /// 
    /// This timeScale does magic! it changes the animation speed visually and also changes all events inside the animations in the correct time! So time scale its an important feature too!
    /// </summary>
    /// <param name="i">Running speed!</param>
    public void SetTimeScale(float i) {
        // The speed is scaled by 1.5 before the clamp: 0.6 becomes 0.9.
        i *= 1.5f;
        
        ZombieSkeleton.timeScale = Mathf.Clamp(i, MinTimeAnim, MaxTimeAnim);
    }


	public void DecelerateRaceEnd()
	{
		

		lockAnim = false;
		SetAnimation(0, ZombieAnimations.FinalizaCarreraDesaceleracion011, false);
		lockAnim = true;

	}


	/// <summary>
	/// The scale is set as given, with no clamp to MinTimeAnim or MaxTimeAnim.
	/// </summary>
	public void Training(float timeScale){
		ZombieSkeleton.timeScale = timeScale;

	}

}
