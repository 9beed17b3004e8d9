/*
 * Builds scene content in code: Obj creates and parents GameObjects, and Add fetches or attaches a
 * component, then passes each (name, value) pair to Set. Set writes the matching field or property
 * through reflection, after Value adapts the value to that member's type. Text, UI and Sound are
 * shortcuts that chain Obj and Add.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// What Unity's scene files hold, made by hand: objects, components and the inspector's values.
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, float x, float y)
    {
        var go = Obj(name, parent);
        // This is set after parenting, so it is a world position with z 0, whatever the parent's
        // placement.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // AddComponent, then the inspector's values: ("field", value) pairs, private [SerializeField] fields too.
    public static T Add<T>(GameObject go, params (string name, object value)[] values) where T : Component
    {
        // Reusing a component already on the object means a second Add<T> on it only writes more
        // values.
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        foreach (var (name, value) in values) Set(c, name, value);
        return c;
    }

    public static void Set(object target, string name, object value)
    {
        // DeclaredOnly with NonPublic finds private members only on the type that declares them,
        // so the loop climbs the base types; at each level a field wins over a property.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(f.IsStatic ? null : target, Value(value, f.FieldType)); return; }
            var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (p != null && p.CanWrite) { p.SetValue(target, Value(value, p.PropertyType)); return; }
        }
        // Reached when no type in the chain has a field or a writable property of that name, so a
        // misspelt name fails at once.
        throw new ArgumentException(target.GetType().Name + " has no field " + name);
    }

    // A component given where the field wants its GameObject (or the other way) is handed on as Unity's inspector would.
    static object Value(object value, Type type)
    {
        if (value is Component c && type == typeof(GameObject)) return c.gameObject;
        if (value is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
        // Only arrays of the wrong type are rebuilt element by element; for example, a
        // GameObject[] given for a Transform[] field becomes each object's Transform.
        if (value is Array a && type.IsArray && !type.IsInstanceOfType(a))
        {
            var r = Array.CreateInstance(type.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), type.GetElementType()), i);
            return r;
        }
        if (value is int && (type == typeof(float))) return System.Convert.ToSingle(value);
        return value;
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    public static T UI<T>(string name, GameObject parent) where T : Component => Add<T>(Obj(name, parent));

    // A curve through (time, value) points.
    public static AnimationCurve Curve(params float[] timeValue)
    {
        // An odd count drops the last number: Curve(0, 0, 1, 1, 2) gives two keys.
        var keys = new Keyframe[timeValue.Length / 2];
        for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]);
        return new AnimationCurve(keys);
    }

    public static AudioSource Sound(string name, GameObject parent) => Add<AudioSource>(Obj(name, parent));
}
