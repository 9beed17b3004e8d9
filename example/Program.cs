using System;

// The example host: dotnet run --project example -- [scene]
// Reads commands, one a line, from standard input (see README.md), until end of input or "quit".
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "ZO-Menu");
        string line;
        while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Host.Command(line);
    }
}
