// Stand-in for the Unity engine (UnityEngine): animator, audio, particles, renderers, camera, screen and
// platform enums. No animation, sound or drawing: each component keeps the state the scripts set and read.
using System;
using System.Collections.Immutable;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Portuguese = 28, Spanish = 34, Unknown = 42 }

    public static class Screen
    {
        // Stand-in: a landscape phone screen; the host or a test may change it.
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    // Recorded parameters and speed; no state machine runs. A trigger stays set until ResetTrigger.
    // (An immutable map, so an Instantiate copy does not share its parameters with the original.)
    public class Animator : Behaviour
    {
        ImmutableDictionary<string, object> parameters = ImmutableDictionary<string, object>.Empty;
        public float speed = 1;

        T Get<T>(string name) => parameters.TryGetValue(name, out var v) && v is T t ? t : default;
        void Set(string name, object value) => parameters = parameters.SetItem(name, value);
        public void SetTrigger(string name) => Set(name, true);
        public void ResetTrigger(string name) => Set(name, false);
        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => Set(name, value);
        public float GetFloat(string name) => Get<float>(name);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays on the simulated real-time clock (audio ignores timeScale): a non-looping clip with a length ends
    // after it (scaled by pitch); without a clip or length, it plays until Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1;
        public bool loop, mute;
        float end = -1;
        static float Now => Time.realtimeSinceStartup;

        public bool isPlaying => Now < end;
        float Duration(AudioClip c) => loop || c == null || c.length <= 0 ? float.PositiveInfinity : c.length / Math.Max(Math.Abs(pitch), 0.01f);
        public void Play() => end = Now + Duration(clip);
        public void Stop() => end = -1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingLayerID, sortingOrder;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        // Visible when drawn and inside the main camera's orthographic view.
        public bool isVisible
        {
            get
            {
                var cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 c = cam.transform.position, p = bounds.center, e = bounds.extents;
                float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
                return Math.Abs(p.x - c.x) <= w + e.x && Math.Abs(p.y - c.y) <= h + e.y;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds b = sprite.bounds;
                Vector3 c = b.center, s = b.size, k = transform.lossyScale;
                return new Bounds(transform.position + new Vector3(c.x * k.x, c.y * k.y, 0), new Vector3(s.x * Math.Abs(k.x), s.y * Math.Abs(k.y), 0));
            }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    // Emits for `duration` seconds of game time after Play, or until Stop when it loops.
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public float duration = 5;
        public bool loop;
        float startedAt = float.NaN;
        public bool isPlaying => !float.IsNaN(startedAt) && (loop || Time.time - startedAt < duration);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NaN;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // As Unity: the first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    // Editor-only drawing (OnDrawGizmos is never called here).
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}
