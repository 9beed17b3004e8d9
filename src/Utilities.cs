using UnityEngine;
using System.Collections;

public static class Utilities {

    // Functions which DO NOT clamp t to the range of [0, 1], thus
    // allowing extrapolation

    public static Vector2 UnclampedLerp(Vector2 a, Vector2 b, float t) {
        // Exact endpoints skip the arithmetic, so these t values carry no float drift. For
        // example, a=2, b=5, t=-1 gives -1.
        if (t == 0)
            return a;
        if (t == 1)
            return b;
        if (t == -1)
            return a - (b - a);

        return a + (b - a) * t;
    }

    public static float UnclampedLerp(float a, float b, float t) {
        if (t == 0)
            return a;
        if (t == 1)
            return b;
        if (t == -1)
            return a - (b - a);

        return a + (b - a) * t;
    }

    // Utility function for checking nullness, printing an error
    // and returning the result of the null check
    public static bool CheckNull(Object obj, string name) {
        // Unity's overloaded == treats destroyed objects as null too. The method returns true only
        // when the object is present.
        if (obj == null) {
            Log.E(name + " is missing, expect stuff to blow up soon.");
            return false;
        }

        return true;
    }

    // Wrapper to work around 2D physics raycasting's lack of debug rays
    public static RaycastHit2D Raycast2DDraw(Vector2 origin, Vector2 direction, float distance, int layerMask) {
        RaycastHit2D hit = Physics2D.Raycast(origin, direction, distance, layerMask);

        // Debug lines: red up to the hit point, or green across the full distance when nothing is
        // hit.
        if (hit.collider) {
            Debug.DrawLine(origin, hit.point, Color.red);
        }
        else {
            Debug.DrawLine(origin, origin + (direction * distance), Color.green);
        }

        return hit;
    }

    public static GameObject LoadGameObject(string path) {
        var contents = Resources.Load<GameObject>(path);

        if (contents == null) {
            Log.E("Couldn't load resource at path 'Resources/" + path + "'.");
            return null;
        }

        return contents;
    }

    /// <summary>
    /// Must be started as a coroutine. WaitForSeconds uses scaled time, so the delay stalls while
    /// timeScale is 0.
    /// </summary>
    public static IEnumerator ScheduleAction(ScheduledAction action, float delay) {
        yield return new WaitForSeconds(delay);
        action.Invoke();
    }
}
