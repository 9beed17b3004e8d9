using UnityEngine;

/// <summary>
/// A javelin or hammer that follows a hand while held. After release it flies under its own
/// velocity and gravity until it drops below a per-round landing height.
/// </summary>
public class ThrownObjectBehaviour : MonoBehaviour
{
    //Depending on the zombie, we can change between the typical hands
    public Transform LeftHand;
    public Transform RightHand;

    // For now, only necessary data
    // Setting when to follow a grab target, like a zombie's hand
    public Transform grabTarget;
    public Vector2 grabOffset;
    public float grabAngle;
    public bool followGrabTarget;
    public bool landed;

    // These are the values that we can play with to makes the javelin fly prettier
    public float gravity;
    public float zCorrection;
    public float zTarget;

    [SerializeField]
    private Renderer[] childRenderers;
    /// <summary>
    /// Collected in the editor and serialized. Renderers added at runtime are not affected by Show
    /// or Hide.
    /// </summary>
    void OnValidate()
    {
        childRenderers = GetComponentsInChildren<Renderer>();
    }

    // Type of object we'll be throwing, this makes the custom behaviour work
    public enum ThrownObjectType { Javelin, Hammer };
    public ThrownObjectType objectType; // By default will behave like a javelin

    // Optionally use a custom animator
    Animator animator;
    // Private values to better control the object
    Vector2 velocity; // Velocity at which the object is currently travelling
    float targetAngle; // The angle at which the object wants to rotate next
    Quaternion visualAngle; // The actual rotation of the object

    public float minLandHeight;
    public float maxLandHeight;
    float roundLandHeight;


    //particleSystem for the dust when landed
    public ParticleSystem dust_front;
    public ParticleSystem dust_back;
    bool fliped;

    public Vector3 position { get { return transform.position; } }

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // If player has grabbed this object, keep it in a position relative to the target posiiton
        if (followGrabTarget && grabTarget && !GameMaster.isPaused)
        {
            // The offset is rotated by grabAngle, so the object keeps the same pose relative to
            // the hand at any angle.
            Vector2 offsetPosition = Quaternion.Euler(0, 0, grabAngle) * grabOffset;
            transform.position = grabTarget.position + (Vector3)offsetPosition;
            transform.rotation = Quaternion.Euler(0, 0, grabAngle);
        }
        else if(!followGrabTarget && !landed && !GameMaster.isPaused)
        {
            // With each physics step, add the velocity to the current position
            Vector3 targetPosition = transform.position;
            // Moves with the velocity from before this step's gravity. Velocity (10, 5) over a
            // 0.02 s step moves (0.2, 0.1).
            targetPosition += (Vector3)velocity * Time.fixedDeltaTime;

            // Only javelins and other throws benefit from this z correction
            if (objectType == ThrownObjectType.Javelin)
                targetPosition.z = Mathf.MoveTowards(targetPosition.z, zTarget, zCorrection * Time.fixedDeltaTime);

            // Rotate towards the direction we're flying
            targetAngle = -Mathf.Rad2Deg * Mathf.Atan2(velocity.x,velocity.y);


            // Use a temporal velocity variable to apply gravity to velocity (after desired position has been acquired!)
            velocity.y = velocity.y + gravity * Time.fixedDeltaTime;

            // Check if we have hit anything
            if (targetPosition.y < roundLandHeight)
            {
                // Hit the ground! It's time to stop all movement and not change rotation no more
                targetPosition.y = roundLandHeight;
				velocity = Vector2.zero;
				landed = true;

                GameMaster.CameraFollow.SetCameraPreset("Close");
                // Through an animator, sometimes we can show visual effects in ways the shader or plane can't
                if (objectType == ThrownObjectType.Hammer && animator)
                {
					//We fliped the hammer? so we fliped also the animation affect
                    if (transform.position.x < 0)
                    {
                        fliped = true;
                        dust_front.transform.localPosition = new Vector2(dust_front.transform.localPosition.x * -1, dust_front.transform.localPosition.y);
                        dust_back.transform.localPosition = new Vector2(dust_back.transform.localPosition.x * -1, dust_back.transform.localPosition.y);
                    }

					//we struguple with the sortingLayerOrder... but finally this works
                    dust_front.GetComponent<Renderer>().sortingLayerName = "Zombie0";
                    dust_front.GetComponent<Renderer>().sortingOrder = 10;
                    dust_front.Play();

                    dust_back.GetComponent<Renderer>().sortingLayerName = "Default";
                    dust_back.GetComponent<Renderer>().sortingOrder = 10;
                    dust_back.Play();
                    animator.SetTrigger("Land");
                }
                else if (objectType == ThrownObjectType.Javelin && targetPosition.x > 100)
                {
                    dust_front.transform.localPosition = new Vector2(0f,targetPosition.y+1);
                    dust_front.GetComponent<Renderer>().sortingLayerName = "Foreground";
                    dust_front.GetComponent<Renderer>().sortingOrder = 54;
                    dust_front.Play();
                }
            }

            // Save what we came up for the object position, then rotation based on some type
            transform.position = targetPosition;

            // Javelin rotates based on grab-target-angle regardless of movement, so the animation can form around execution
            if (objectType == ThrownObjectType.Javelin)
            {
                // With t 0.8 the result stays 80% on the current rotation, so the javelin eases
                // toward its flight heading instead of snapping.
                transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, targetAngle), transform.rotation, 0.8f);
            }
            // Hammer rotates in a way to complete the animation where the hammer ball "comes towards" the player for camera effect
            else if (objectType == ThrownObjectType.Hammer && animator)
            {
                // We sstop with the rotation animation and we push the hammer in the animator
                animator.SetBool("Grab",false);
                // The hammer's pose comes from the animator, driven by the velocity after this
                // step's gravity.
                animator.SetFloat("VelocityX", velocity.x);
                animator.SetFloat("VelocityY", velocity.y);
            }
        }

        // Animator pause while game's paused
        if (GameMaster.isPaused)
        {
            if (animator)
            {
                animator.speed = 0;
            }
        }
        else if (animator)
        {
            animator.speed = 1;
        }
        
    }

	/// <summary>
	/// Only the listed cases change anything. Other zombies keep whatever hand, offset and sorting
	/// an earlier call or the inspector left.
	/// </summary>
	private void changeHandByZombie(){
		switch(SaveData.Instance.CurrentZombiePlayer){
		case ZombieState.ZombieNames.Otto:
			grabTarget = RightHand;
			grabOffset.x = -0.28f;
			break;
		case ZombieState.ZombieNames.Fred:
			grabTarget = LeftHand;
            grabOffset.x = -0.1f;
            GetComponent<SpriteRenderer>().sortingLayerID = 8;
            GetComponent<SpriteRenderer>().sortingOrder = -1;
            break;
		case ZombieState.ZombieNames.Candy:
			break;
		case ZombieState.ZombieNames.Gary:
			break;
		case ZombieState.ZombieNames.Jackie:
			break;
		case ZombieState.ZombieNames.Kat:
            grabOffset.x = -0.2f;
            break;
		case ZombieState.ZombieNames.Bones:
			break;

		}

	}

    public void Reset()
    {
        if(GameMaster.CurrentGameMode == GameMaster.GameMode.hammerThrow){
            Hide();
        }
        // A new landing height each round. The float overload of Random.Range can return either
        // bound.
        roundLandHeight = Random.Range(minLandHeight, maxLandHeight);
		landed = false;
		changeHandByZombie();

        // After this line, negating dust_front's x has no effect, so the flip undo below matters
        // only for dust_back.
        dust_front.transform.localPosition = new Vector2(0f,0f);

        if (fliped)
        {
            dust_front.transform.localPosition = new Vector2(dust_front.transform.localPosition.x * -1, dust_front.transform.localPosition.y);
            dust_back.transform.localPosition = new Vector2(dust_back.transform.localPosition.x * -1, dust_back.transform.localPosition.y);
            fliped = false;
        }

        // Reset Hammer Animation
        if (animator)
        {
            animator.ResetTrigger("Land");
        }
    }

    public void Teleport(Vector3 newPosition)
    {
        // Reset visual animation for hammer
        if (animator)
        {
            animator.SetTrigger("Reset");
            animator.ResetTrigger("Land");
        }

        // Teleport somewhere... this is useful for pole-vault behaviour
        transform.position = new Vector3(newPosition.x, newPosition.y, 0.2f);

        // Visible javelin again
        landed = false;
    }


    /// <summary>
    /// We can release the object whit a certainpower and angle and the penalization depending of the penalization we expect to apply for each event(or for each zombie)
    /// </summary>
    /// <param name="power"></param>
    /// <param name="angle"></param>
    /// <param name="penalizacion"></param>
    public void Release(float power, float angle, float penalizacion)
    {
        // The direction is angle degrees counter-clockwise from +x, and the length is power times
        // penalizacion. Power 10, angle 90 and penalizacion 0.5 give (0, 5).
        velocity = Quaternion.Euler(0, 0, angle) * Vector2.right * power * penalizacion;
        followGrabTarget = false;
    }

    /// <summary>
    /// We can release the object whit a certain velocity
    /// </summary>
    /// <param name="throwVelocity"></param>
    public void Release(Vector2 throwVelocity)
    {
        velocity = throwVelocity;
        followGrabTarget = false;
    }

    // Ease your button needs when hooking up the transform
    public void Show()
    {
        foreach (Renderer r in childRenderers)
        {
            r.enabled = true;
        }
    }

    // Ease your button needs when hooking up the transform
    public void Hide()
    {
        foreach (Renderer r in childRenderers)
        {
            r.enabled = false;
        }
    }
}
