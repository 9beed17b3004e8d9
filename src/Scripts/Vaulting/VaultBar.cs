using UnityEngine;

public class VaultBar : MonoBehaviour
{
    Rigidbody2D physics;
    public AudioSource audioSource;
    void Awake()
    {
        Log.D(gameObject.name);
        // Preload Rigidbody
        LoadPhysics();
        GameMaster.ResetCallback += OnReset;
    }
    /// <summary>
    /// Acts only in pole vault mode. It puts the bar back at its parent's origin, unrotated and
    /// kinematic, so it hangs until Dismount.
    /// </summary>
    public void OnReset()
    {
        // Fall down during gravity and stuff, but put back up after climb
        if (GameMaster.CurrentGameMode == GameMaster.GameMode.poleVault)
        {
            if(physics == null)
            {
                LoadPhysics();
            }
            physics.isKinematic = true;
            physics.velocity = Vector2.zero;
            transform.localPosition = Vector2.zero;
            transform.localRotation = Quaternion.identity;
        }
    }
	public void Dismount(){
		if(physics == null)
		{
			LoadPhysics();

		}
		physics.isKinematic = false;
		// Knocked right at 15 units per second plus up to 3 in a random direction, so each fall
		// differs.
		physics.velocity = Vector2.right*15 + Random.insideUnitCircle*3;
        SoundManager.Instance.playSFX(audioSource);


    }
    public void LoadPhysics()
    {
        // Grab rigidbody and consider it as kinematic at first
        physics = GetComponent<Rigidbody2D>();
        physics.isKinematic = true;
    }
    void OnDestroy()
    {
        // ResetCallback is static, so a destroyed bar must be removed from it.
        GameMaster.ResetCallback -= OnReset;
    }
}
