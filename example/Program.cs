// The player: dotnet run --project example -- [--data DIR] [SCENE]
// Starts at the Splash scene (or SCENE), keeps saves and prefs in DIR (default: save), and reads
// commands from standard input, one a line, until the end of input or until the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "save";
        string scene = "Splash";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else scene = args[i];
        }
        Host.Start(data, scene);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Host.Execute(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        if (Engine.QuitRequested) Console.WriteLine("The game has quit.");
        return 0;
    }
}
