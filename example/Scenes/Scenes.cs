using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Marks a method of Scenes that builds the scene of that name.
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
    public readonly string Name;
    public SceneAttribute(string name) { Name = name; }
}

// The game's scenes: each file of this folder builds some of them (methods marked [Scene("name")]).
public static partial class Scenes
{
    public static void Load(string name)
    {
        var method = typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.GetCustomAttributes<SceneAttribute>().Any(a => a.Name == name));
        if (method == null) { Engine.Print("error: no scene " + name); return; }
        method.Invoke(null, method.GetParameters().Length == 1 ? new object[] { name } : null);
    }
}
