using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part of Unity: builds the scenes (Scenes/*.cs) and turns typed commands into input.
public static class Host
{
    /// <summary>
    /// Names given to press, release and click resolve only against this assembly's types.
    /// </summary>
    static readonly Assembly Game = typeof(GameMaster).Assembly;

    // A fresh start of the game: the engine reset, the data folder set, the kept objects built, the scene loaded.
    public static void Start(string scene, string dataFolder = null)
    {
        Engine.Reset();
        if (scene == "ZO-Training" || scene == "ZO-Awards" || scene == "ZO-Loading")
        {   // training is reached through the menu or the profile, where the reward timer decides;
            // the awards only after an event, the loading scene only on the way to another scene
            Engine.Print(scene + (scene == "ZO-Training" ? " starts from the menu's trainer or the profile" : " is reached only from another screen") + "; starting at ZO-Menu");
            scene = "ZO-Menu";
        }
        // An explicit folder wins over ZO_DATA, which wins over the path already set.
        Application.persistentDataPath = dataFolder ?? Environment.GetEnvironmentVariable("ZO_DATA") ?? Application.persistentDataPath;
        SaveData.Forget();
        // The builder is set before LoadScene, which may need it to build the scene.
        Engine.SceneBuilder = Scenes.Load;
        Engine.Build(Scenes.Kept);
        Engine.LoadScene(scene);
        Engine.Frame(); // the first frame (Start) runs before the player can touch the screen
    }

    public static void Command(string line)
    {
        // A count of 2 keeps the rest of the line whole, spaces included, so "input two words"
        // sets both words.
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        string arg = parts.Length > 1 ? parts[1] : null;
        try
        {
            switch (parts[0])
            {
                // Two frames: the key is seen held for one frame, then released for the next.
                case "key": var k = Key(arg); Engine.Hold(k); Engine.Frame(); Engine.Release(k); Engine.Frame(); break;
                // Hold and up run no frame, so a key stays down across later commands until "up".
                case "hold": Engine.Hold(Key(arg)); break;
                case "up": Engine.Release(Key(arg)); break;
                case "click": Click(arg); break;
                case "press": ((Selectable)Active(Type(arg))).SetPressed(true); break;
                case "release": ((Selectable)Active(Type(arg))).SetPressed(false); break;
                case "input":
                    var field = (InputField)Active(typeof(InputField));
                    field.text = arg ?? "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                // A missing argument throws ArgumentNullException, which is an ArgumentException,
                // so it is reported like other bad input. The invariant culture reads "0.5" as
                // half a second whatever the machine's locale.
                case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": Show(); break;
                default: Engine.Print("unknown command: " + parts[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is InvalidCastException)
        {
            // Only argument, state, format and cast errors become this message. Anything else
            // thrown out of the game still leaves Command.
            Engine.Print("cannot: " + e.Message);
        }
    }

    public static void Show()
    {
        Engine.Print("scene " + Engine.SceneName);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Engine.Print("  " + text.gameObject.name + ": " + text.text);
        foreach (var field in UnityEngine.Object.FindObjectsOfType<InputField>()) Engine.Print("  " + field.gameObject.name + ": " + field.text);
    }

    // "Type.Method [text]": a public method of the active component of that type, as a button or toggle calls it.
    static void Click(string arg)
    {
        var words = (arg ?? "").Split(' ', 2);
        // The split is at the last dot, so "Ns.Type.Method" still finds the type Ns.Type.
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("click Type.Method [text]");
        var target = Active(Type(words[0].Substring(0, dot)));
        string name = words[0].Substring(dot + 1);
        // An overload whose parameter count fits is tried first: one parameter when text is given,
        // none when it is not. If none fits, the first of the others is still called.
        var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length == (words.Length > 1 ? 1 : 0) ? 0 : 1)
            .FirstOrDefault() ?? throw new ArgumentException("no public method " + words[0]);
        var ps = method.GetParameters();
        // With text, every parameter gets that same text converted. Without it, each gets its
        // declared default, else zero or null.
        object[] values = ps.Select(p => words.Length > 1 ? Convert(words[1], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : Default(p.ParameterType)).ToArray();
        // Conversion errors are thrown before Invoke and so reach Command's catch. Only exceptions
        // thrown inside the called method are logged here.
        try { method.Invoke(target, values); }
        catch (TargetInvocationException e) { Debug.LogException(e); }  // as Unity logs an exception thrown by a button's call
    }

    static object Convert(string text, Type type) =>
        type == typeof(string) ? text : type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);

    static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

    /// <summary>
    /// Case-insensitive, so "space" and "Space" name the same key. A missing name becomes "" and
    /// fails to parse.
    /// </summary>
    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name ?? "", true);

    /// <summary>
    /// A short name shared by two types resolves to whichever GetTypes lists first.
    /// </summary>
    static Type Type(string name) =>
        Game.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name)
        ?? throw new ArgumentException("no type " + name);

    /// <summary>
    /// Only Behaviours count, and only enabled ones on active objects.
    /// </summary>
    static Component Active(Type type) =>
        UnityEngine.Object.FindObjectsOfType(type).OfType<Behaviour>().FirstOrDefault(b => b.isActiveAndEnabled)
        ?? throw new InvalidOperationException("no active " + type.Name);
}
