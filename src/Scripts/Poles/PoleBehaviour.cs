using UnityEngine;

public class PoleBehaviour : MonoBehaviour
{
    // The pole ends where this transform is
    public Transform grabTarget;

    // When during a transition a second hand is known, rotate towards this point
    public Transform offHand;
    public Vector2 offGrab;
    public bool followGrabTarget;
    public bool useOffhand;

    // To disable visuals properly
    public Renderer[] childRenderers;

    // Actual Pole Animator
    Animator poleAnimator;
    Quaternion defaultRotation;

    void Awake()
    {
        poleAnimator = GetComponent<Animator>();
        // Overwrites any inspector-assigned list with every renderer under this object, inactive
        // ones excluded.
        childRenderers = GetComponentsInChildren<Renderer>();
        defaultRotation = transform.rotation;
    }

    void FixedUpdate()
    {
        // Follow the grab target tip
        if (followGrabTarget && grabTarget)
        {
            // Keeps the pole's origin offGrab short of the grab target.
            transform.position = grabTarget.position - (Vector3)offGrab;

            // Potentially rotate athlete, only best way to do it is rotating the pole actually
            if (useOffhand && offHand != null)
            {
                // Calculate grab direction
                Vector2 up = grabTarget.position;
                Vector2 down = offHand.position;
                // Aims from the off hand toward the grab point, corrected by offGrab. The default
                // rotation is applied on top of the computed angle.
                Vector2 direction = (up - down) - offGrab;

                // Raw angle towards that direction
                transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) * defaultRotation;
            }
            else
            {
                // Without an off hand, the pole holds its default rotation every step.
                transform.rotation = defaultRotation;
            }
        }
    }

    /// <summary>
    /// Turning useOffhand off makes FixedUpdate hold the default rotation, so only the animator's
    /// Rotate value turns the pole.
    /// </summary>
    public void SetRotation(float newRotation)
    {
        poleAnimator.SetFloat("Rotate", newRotation);
        useOffhand = false;
    }

    public void SetLength(float newLength)
    {
        poleAnimator.SetFloat("Length", newLength);
    }

    /// <summary>
    /// Returns the pole to its default state. Use between runs
    /// </summary>
    public void Reset()
    {
        // Reset rotation
        transform.rotation = defaultRotation;

        // Reset animation parameters
        poleAnimator.SetFloat("Rotate", 0);
        poleAnimator.SetFloat("Length", 1);
    }

    /// <summary>
    /// Turn all renderers on
    /// </summary>
    public void Show()
    {
        // Show all renderers for other events like pole vault
        foreach (Renderer r in childRenderers)
        {
            r.enabled = true;
        }
    }

    /// <summary>
    /// Turn all renderers off
    /// </summary>
    public void Hide()
    {
        // Hide all renderers for events like shotput
        foreach (Renderer r in childRenderers)
        {
            r.enabled = false;
        }
    }
}
