// Stand-in for the Unity engine (UnityEngine): the player loop. `Engine` is stub-only: the host's and the
// tests' handle on the simulated engine (scenes, frames, keys). Messages are found by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public static Action<string> SceneBuilder;
        public static Action<string> Output = Console.WriteLine;
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingLoad;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(Object obj, double at)> timedDestroys = new List<(Object, double)>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static double fixedAccumulator;

        public static void Print(string line) => Output?.Invoke(line);
        internal static void Error(Exception e) {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print($"error: {e.GetType().FullName}: {e.Message}" + (at != null ? $" ({at})" : ""));
        }

        public static void Reset() {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) { Destroy(go, 0); Teardown(go); }
            objects.Clear(); invokes.Clear(); routines.Clear(); pending.Clear(); doomed.Clear(); timedDestroys.Clear(); contacts.Clear();
            building = 0; fixedAccumulator = 0; pendingLoad = null; SceneName = null; QuitRequested = false;
            Input.Clear(); Time.Reset();
        }

        public static void Build(Action build) {
            building++;
            try { build(); } catch (Exception e) { Error(e); } finally { building--; }
            if (building > 0) return;
            var list = pending.ToList();
            pending.Clear();
            foreach (var b in list) b.pending = false;
            foreach (var b in list) Refresh(b);
        }

        public static void LoadScene(string name) {
            ProcessDoomed();
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) { Destroy(go, 0); Teardown(go); }
            Print("scene " + name);
            SceneName = name;
            Build(() => SceneBuilder?.Invoke(name));
        }

        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame(); }
        public static void Hold(KeyCode key) => Input.Queue(key, true);
        public static void Release(KeyCode key) => Input.Queue(key, false);

        public static void Frame() {
            Input.NextFrame();
            Time.Advance(1f / 60);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6) {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixed();
                try { FixedStep(); } finally { Time.inFixed = false; }
            }
            Send("Update");
            RunInvokes();
            RunRoutines(1);
            Send("LateUpdate");
            RunRoutines(2);
            foreach (var d in timedDestroys.Where(d => d.at <= Time.now).ToList()) { timedDestroys.Remove(d); Destroy(d.obj, 0); }
            ProcessDoomed();
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; LoadScene(n); }
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name) {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition);
            return methods[(type, name)] = m;
        }
        internal static object Call(Object target, string name, params object[] args) {
            var m = Method(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); } catch (Exception e) { Error(e); return null; }
        }
        static IEnumerable<Behaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();
        static void Starts() {
            foreach (var b in Behaviours())
                if (b.live && !b.started && !b.destroyed) {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) StartRoutine(mb, e);
                }
        }
        static void Send(string message) {
            Starts();
            foreach (var b in Behaviours()) if (b.live && b.started && !b.destroyed) Call(b, message);
        }
        static void SendTo(GameObject go, string message, object arg) {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
                if (b.awoken && !b.destroyed && go.activeInHierarchy) Call(b, message, arg);
        }

        // ---- lifecycle ----
        internal static void Added(Component c) {
            if (c is not Behaviour b) return;
            if (building > 0) { b.pending = true; pending.Add(b); } else Refresh(b);
        }
        internal static void Refresh(GameObject go) {
            foreach (var g in go.Tree().ToList()) foreach (var b in g.components.OfType<Behaviour>().ToList()) Refresh(b);
            if (!go.activeInHierarchy) StopRoutines(c => !c.owner.gameObject.activeInHierarchy);
        }
        internal static void Refresh(Behaviour b) {
            if (b.pending) return;
            if (!b.destroyed && b.gameObject.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool on = b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            if (on && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!on && b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        internal static void Destroy(Object obj, float t) {
            if (obj is null || obj.destroyed) return;
            if (t > 0) { timedDestroys.Add((obj, Time.now + t)); return; }
            if (obj is Transform) { Print("error: Destroying the transform component is not permitted."); return; }
            if (obj is GameObject go) foreach (var g in go.Tree()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            obj.destroyed = true;
            if (obj is GameObject || obj is Component) doomed.Add(obj);
        }
        static void ProcessDoomed() { var list = doomed.ToList(); doomed.Clear(); foreach (var o in list) Teardown(o); }
        internal static void Teardown(Object obj) {
            if (!obj.destroyed) return;
            doomed.Remove(obj);
            if (obj is GameObject go) {
                if (!objects.Contains(go)) return;
                var tree = go.Tree().ToList();
                foreach (var g in tree) foreach (var c in g.components.ToList()) TearDown(c);
                foreach (var g in tree) objects.Remove(g);
                go.transform.parentT?.children.Remove(go.transform);
            } else if (obj is Component c && c.gameObject.components.Contains(c)) {
                TearDown(c);
                c.gameObject.components.Remove(c);
            }
            contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }
        static void TearDown(Component c) {
            c.destroyed = true;
            if (c is Behaviour b) {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                if (b.awoken) { b.awoken = false; Call(b, "OnDestroy"); }
            }
            if (c is MonoBehaviour m) { StopRoutines(r => r.owner == m); invokes.RemoveAll(i => i.owner == m); }
        }

        internal static IEnumerable<Object> Find(Type type) {
            foreach (var go in objects.ToList()) {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToList()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // Instantiate: copies the hierarchy; component fields are copied, references into the copied
        // hierarchy re-pointed to the copies (arrays and lists copied too). Awake runs once all is copied.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CopyShallow();
            var map = new Dictionary<Object, Object>();
            building++;
            try {
                var copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform))
                    for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            f.SetValue(c, Repoint(f.GetValue(c), map));
                if (position != null) copy.transform.position = position.Value;
                if (rotation != null) copy.transform.rotation = rotation.Value;
            } finally { building--; }
            Build(() => { });
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            if (src.transform is RectTransform srt) g.AddComponent<RectTransform>().sizeDelta = srt.sizeDelta;
            g.transform.lp = src.transform.lp; g.transform.lr = src.transform.lr; g.transform.ls = src.transform.ls;
            map[src] = g; map[src.transform] = g.transform;
            foreach (var c in src.components.Where(c => c is not Transform && !c.destroyed)) {
                var k = (Component)c.CopyShallow();
                k.gameObject = g;
                if (k is Behaviour b) b.awoken = b.live = b.started = b.pending = false;
                g.components.Add(k);
                map[c] = k;
                Added(k);
            }
            foreach (var ch in src.transform.children.ToList()) {
                var t = CloneTree(ch.gameObject, map).transform;
                t.parentT = g.transform; g.transform.children.Add(t);
            }
            return g;
        }
        static object Repoint(object v, Dictionary<Object, Object> map) {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a) { var c = (Array)a.Clone(); for (int i = 0; i < c.Length; i++) c.SetValue(Repoint(c.GetValue(i), map), i); return c; }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) c.Add(Repoint(x, map));
                return c;
            }
            return v;
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine) {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.destroyed) {
                Print($"error: Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c) {
            if (c.done) return;
            bool more;
            try { more = c.routine.MoveNext(); } catch (Exception e) { Error(e); more = false; }
            if (!more || c.done) { Finish(c); return; }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
            else if (c.wait is IEnumerator e) c.wait = StartRoutine(c.owner, e);
        }
        static void Finish(Coroutine c) {
            c.done = true;
            routines.Remove(c);
            foreach (var r in routines.Where(r => r.wait == c).ToList()) Step(r);
        }
        internal static void StopRoutines(Predicate<Coroutine> which) {
            foreach (var c in routines.Where(c => which(c)).ToList()) { c.done = true; routines.Remove(c); }
        }
        // phase 0: after a fixed step, 1: after Update, 2: end of frame
        static void RunRoutines(int phase) {
            foreach (var c in routines.ToList()) {
                if (c.done) continue;
                bool ready = c.wait switch {
                    WaitForFixedUpdate _ => phase == 0,
                    WaitForEndOfFrame _ => phase == 2,
                    Coroutine child => child.done,
                    WaitForSeconds _ => phase == 1 && c.frame < Time.frameCount && Time.now >= c.until - 1e-5,
                    _ => phase == 1 && c.frame < Time.frameCount
                };
                if (ready) Step(c);
            }
        }
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.now + time, repeat = repeat });
        static void RunInvokes() {
            foreach (var i in invokes.ToList()) {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.at > Time.now + 1e-5 || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (Method(i.owner.GetType(), i.method) == null) Print($"error: Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
                else Call(i.owner, i.method);
            }
        }

        // ---- 2D physics: bodies moved by their velocity, trigger messages between overlapping boxes ----
        static void FixedStep() {
            Send("FixedUpdate");
            float dt = Time.fixedDeltaTime;
            // Bodies only move by velocity and gravity. No collision is resolved and no
            // OnCollision messages are sent, unlike Unity's 2D physics, where solid colliders
            // block each other.
            foreach (var body in Find(typeof(Rigidbody2D)).Cast<Rigidbody2D>().Where(r => r.simulated)) {
                if (body.target != null) { body.position = body.target.Value; body.target = null; continue; }
                if (!body.isKinematic) body.velocity += Physics2D.gravity * body.gravityScale * dt;
                if (body.velocity != Vector2.zero) body.position += body.velocity * dt;
            }
            var colliders = Find(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    Bounds x = a.bounds, y = b.bounds;
                    // Overlap is tested on the colliders' axis-aligned bounds only, so a circle or
                    // rotated box triggers by its enclosing box. Unity tests the actual shapes.
                    if (x.min.x < y.max.x && x.max.x > y.min.x && x.min.y < y.max.y && x.max.y > y.min.y)
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var (a, b) in now) {
                if (contacts.Add((a, b))) { SendTo(a.gameObject, "OnTriggerEnter2D", b); SendTo(b.gameObject, "OnTriggerEnter2D", a); }
                if (!a.destroyed && !b.destroyed) { SendTo(a.gameObject, "OnTriggerStay2D", b); SendTo(b.gameObject, "OnTriggerStay2D", a); }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList()) {
                contacts.Remove((a, b));
                if (!a.destroyed) SendTo(a.gameObject, "OnTriggerExit2D", b);
                if (!b.destroyed) SendTo(b.gameObject, "OnTriggerExit2D", a);
            }
            RunRoutines(0);
        }
    }

    internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner; internal IEnumerator routine; internal object wait; internal int frame; internal double until; internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time {
        internal static double now, fixedNow, real;
        internal static bool inFixed;
        static float dt;
        public static float time => (float)(inFixed ? fixedNow : now);
        public static float fixedTime => (float)fixedNow;
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }
        internal static void Advance(float realDt) { frameCount++; unscaledDeltaTime = realDt; real += realDt; dt = realDt * timeScale; now += dt; }
        internal static void BeginFixed() { fixedNow += fixedDeltaTime; inFixed = true; }
        internal static void Reset() { now = fixedNow = real = 0; dt = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
    }

    /// <summary>
    /// Members are numbered in order from zero here, unlike Unity's KeyCode, whose values follow
    /// character codes (Space is 32, A is 97). An int cast or a stored key number therefore
    /// differs.
    /// </summary>
    public enum KeyCode {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool down)> queued = new List<(KeyCode, bool)>();
        internal static void Queue(KeyCode key, bool isDown) => queued.Add((key, isDown));
        internal static void NextFrame() {
            down.Clear(); up.Clear();
            foreach (var (k, d) in queued) if (d ? held.Add(k) : held.Remove(k)) (d ? down : up).Add(k);
            queued.Clear();
        }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Application {
        /// <summary>
        /// This always reports Android, whatever machine runs it, unlike Unity, which reports the
        /// actual platform. The next four properties are likewise constants.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        /// <summary>
        /// Only stored: every simulated frame still advances exactly 1/60 second, whatever this
        /// holds. In Unity this value sets the frame pace.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This can be set here and is built from the local application data folder. Unity's is
        /// read-only and chosen per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } =
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZombieOlympics");
        public static string loadedLevelName => Engine.SceneName;
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        /// <summary>
        /// Only prints the address, while Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("[url] " + url);
        /// <summary>
        /// Only prints and sets a flag for the host to read, while Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.Print("[quit]"); Engine.QuitRequested = true; }
    }

    public static class Debug {
        /// <summary>
        /// Always false here, unlike Unity, where it is true in development builds and in the
        /// Editor.
        /// </summary>
        public static bool isDebugBuild => false;
        static string S(object o) => o?.ToString() ?? "Null";
        public static void Log(object message) => Engine.Print(S(message));
        /// <summary>
        /// The context object is dropped, while Unity uses it to link the console entry to that
        /// object.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Print("warning: " + S(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Print("error: " + S(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Engine.Error(e);
        /// <summary>
        /// Draws nothing, while Unity draws the line in the Editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class ScriptableObject : Object {
        /// <summary>
        /// This only calls the constructor and needs a public parameterless one. Unity's version
        /// has no new() constraint and also sends Awake and OnEnable to the new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class TextAsset : Object {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    // Resources/<name>.json next to the program, as a TextAsset.
    public static class Resources {
        /// <summary>
        /// This reads only &lt;path&gt;.json from a Resources folder beside the program and answers
        /// a TextAsset or null. Unity instead loads built assets of any type, whatever their source
        /// file extension.
        /// </summary>
        public static Object Load(string path) {
            var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return System.IO.File.Exists(file) ? new TextAsset(System.IO.File.ReadAllText(file)) { name = System.IO.Path.GetFileName(path) } : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
}
