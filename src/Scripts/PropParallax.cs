using UnityEngine;

/// <summary>
/// Simple parallax that shifts a specific object relative to a target's position, and its own parent's relative position.
/// </summary>
public class PropParallax : MonoBehaviour
{
    [Tooltip("Parallax amount, 0 staying completely fixed to origin, 1 following the target object entirely, higher and lower values are allowed.")]
    public float parallaxAmount;
    [Tooltip("When enabled, this script will apply the offset on the global X axis.")]
    public bool affectXAxis;
    [Tooltip("When enabled, this script will apply the offset on the global Y axis.")]
    public bool affectYAxis;
    [Tooltip("Target to follow. If left empty, the main camera will be tracked instead.")]
    public Transform cameraTarget;

    // Reference position for x axis
    Transform parent;

    // Load up the parent position as reference
    void Awake()
    {
        // Without a parent, LateUpdate does nothing and the prop stays where it is.
        parent = transform.parent;
        if (parent == null)
        {
            Log.E("Parallax requires a parent object to be used as reference position in order to work as intended.");
        }
    }

    // We're using lateUpdate for this to make sure every object whose positions are relevant has already processed all pending moves.
    void LateUpdate()
    {
        if(parent != null)
        {
            // Figure out what is our original position, and what position we aim for
            Vector2 origin = parent.position;
            // With no target set, Camera.main is used each frame, which needs a camera tagged
            // MainCamera.
            Vector2 target = (cameraTarget != null) ? cameraTarget.position : Camera.main.transform.position;

            // Use Vector2.Lerp unclamped instead of not to allow this parallax effect to go beyond the stop source trajectory
            Vector2 parallaxTrajectory = Utilities.UnclampedLerp(origin, target, parallaxAmount);

            // Calculate from this offset and return current position back to this object's original position
            Vector3 newPosition = transform.position;
            // Disabled axes keep their current value, and z is never changed.
            newPosition.x = (affectXAxis) ? parallaxTrajectory.x : newPosition.x;
            newPosition.y = (affectYAxis) ? parallaxTrajectory.y : newPosition.y;
            transform.position = newPosition;
        }
    }
}
