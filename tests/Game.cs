using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One at a time: the game keeps static singletons, as it does under Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started by the host in a fresh data folder, with what it prints kept.
public sealed class Game : IDisposable
{
    public readonly List<string> Lines = new List<string>();
    /// <summary>
    /// A new folder per game, so no test sees another's saved data.
    /// </summary>
    public readonly string Data = Path.Combine(Path.GetTempPath(), "zo-test-" + Guid.NewGuid().ToString("N"));

    public Game(string scene)
    {
        Directory.CreateDirectory(Data);
        Start(scene);
    }

    // A new start of the program on the same data folder.
    public void Start(string scene)
    {
        // Cleared at every start: after a restart, Lines holds only what the new run printed.
        Lines.Clear();
        Engine.Output = Lines.Add;
        Host.Start(scene, Data);
    }

    public Game Do(params string[] commands)
    {
        foreach (var c in commands) Host.Command(c);
        return this;
    }

    public string Output => string.Join("\n", Lines);

    public void Dispose()
    {
        Engine.Reset();
        Engine.Output = Console.WriteLine;
        // A folder that cannot be deleted is left in the temporary directory.
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
