using UnityEngine;

/// <summary>
/// Shows one object per rotation zone. The key whose threshold is nearest the current rotation
/// becomes active, and all other key objects are disabled.
/// </summary>
public class ZombieSpinner : MonoBehaviour
{
    public ZombieThrow throwBehaviour;  // Typical reference for zombie spinner

    // Typical keyframe helper thingie
    public SpinnerKey[] keys; // Rotation threshold and object to enable

    public float testBlending;
    private float blending; // Current rotation zone
    private float minThreshold; // Minimum rotation zone found on keys
    private float maxThreshold; // Maximum rotation zone found on keys

    /// <summary>
    /// Setting this refreshes the active key object immediately.
    /// </summary>
    public float Blending
    {
        get { return blending; }
        set { blending = value; UpdateBlending(); }
    }

    void Awake()
    {
        // Prepare thresholds just in case they get messed up on the inspector
        SortKeys();
    }

    // Every time this game object is reset through enable, recheck rotation of the throwbehaviour and set state of motion non-mapped
    void OnEnable()
    {
        if (throwBehaviour != null)
        {
            Blending = throwBehaviour.hammerThrowRotation;
        }
    }

    // Standard selection sort to guarantee orders
    void SortKeys()
    {
        // Sort threshold rotation lowest to highest
        for (int i = 0; i < keys.Length - 1; i++)
        {
            // Key being checked after we're done with previous keys
            SpinnerKey a = keys[i];
            float lastThreshold = a.threshold;
            int lastIndex = i;

            // Find smallest threshold between the rest yet-unchecked
            for (int j = i + 1; j < keys.Length; j++)
            {
                if (keys[j].threshold < lastThreshold)
                {
                    lastThreshold = keys[j].threshold;
                    lastIndex = j;
                }
            }

            // Shift keys if necessary
            if (lastIndex != i)
            {
                keys[i] = keys[lastIndex];
                keys[lastIndex] = a;
            }
        }

        // Save thresholds for first key and last key for blending extremities
        minThreshold = keys[0].threshold;
        maxThreshold = keys[keys.Length - 1].threshold;
    }

    // Every time we receive an update for our rotation value, we should be able to do update appropiately which gameObject to show
    void UpdateBlending()
    {
        // Rotation at or beyond either extreme snaps to the first or last key.
        if (blending <= minThreshold)
            PickKey(0);
        else if (blending >= maxThreshold)
            PickKey(keys.Length - 1);
        else
        {
            // Clamp blending values, if we end up with some remains, we should still blend towards either side
            for (int j = 1; j < keys.Length; j++)
            {
                SpinnerKey k = keys[j];
                SpinnerKey pk = keys[j - 1];

                // As soon as we find a matching threshold range, do lerp math to acquire blending (0~1) ratio
                if (k.threshold >= blending)
                {
                    float threshStunted = k.threshold - pk.threshold;
                    float blendPercent = blending - pk.threshold;
                    float amount = blendPercent / threshStunted;
                    // If blending is lerping towards the lowest end of the final state...
                    if (amount < 0.5f)
                    {
                        PickKey(j - 1);
                    }
                    else
                    {
                        PickKey(j);
                    }

                    // No further search in list needed
                    break;
                }
            }
        }
    }

    // Enable the object by key index
    void PickKey(int index)
    {
        // Compares objects rather than indices, so several keys sharing one object keep it active
        // together.
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i].gameObject == keys[index].gameObject)
                keys[i].gameObject.SetActive(true);
            else
                keys[i].gameObject.SetActive(false);
        }
    }

    // Evaluate rotation while playing game, not while paused
    void FixedUpdate()
    {
        if (throwBehaviour != null)
        {
            Blending = throwBehaviour.hammerThrowRotation;
        }
    }

    // Test thing while playing... add to it later if needed to test in the editor
    void OnValidate()
    {
        // In play mode, testBlending can be scrubbed from the inspector. At that point Awake has
        // already sorted the keys and set the thresholds.
        if (Application.isEditor && Application.isPlaying)
        {
            Blending = testBlending;
        }
    }
}

// Basic keyframes
[System.Serializable]
public class SpinnerKey
{
    public float threshold;
    public GameObject gameObject;
}
