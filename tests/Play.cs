using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player on a fresh data folder and drives it with the player's commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Play() { UnityEngine.Debug.quiet = true; }

    protected void Start(string scene = "MainMenu") { Host.Start(data, scene); }

    /// <summary>Runs the commands, one a line; returns what the last printed.</summary>
    protected string Do(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands) output = Host.Execute(command);
        return output;
    }

    protected static PlayerData Profile { get { return PlayerProfile.control.playerdata; } }

    /// <summary>A new profile named Ana in slot 1, made through the menu.</summary>
    protected void NewProfile(string name = "Ana")
    {
        Start("MainMenu");
        Do("type InputName " + name, "click ButtonCreate");
    }

    /// <summary>Loads a scene keeping the current profile, as the game's own loads do.</summary>
    protected void Load(string scene) { Engine.LoadScene(scene); Engine.Frame(); }

    /// <summary>A started profile's town.</summary>
    protected void Town(Action<PlayerData> setup = null)
    {
        NewProfile();
        Profile.gameStarted = 1;
        if (setup != null) setup(Profile);
        Do("click ButtonPlay", "wait 0.1");
    }

    protected static string Text(string name) { return Host.Active(name).GetComponent<Text>().text; }
    protected static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy); }
    protected string SavePath(int slot) { return Path.Combine(data, "Saves", "profile" + slot + ".dat"); }

    public void Dispose() { if (Directory.Exists(data)) Directory.Delete(data, true); }
}
