using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the player, each test on a fresh data folder.</summary>
static class Game
{
    public static string DataPath => Environment.GetEnvironmentVariable("PLAYER_DATA_PATH");

    /// <summary>A first start of the game, with no saved settings and nothing bought; returns what it printed.</summary>
    public static string Start(string scene)
    {
        if (DataPath != null && Path.GetFileName(DataPath).StartsWith("player-test-")) Directory.Delete(DataPath, true);
        string path = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("PLAYER_DATA_PATH", path);
        UnityPurchasing.ResetByTest();
        return Restart(scene);
    }

    /// <summary>Starts the game again on the same saved settings.</summary>
    public static string Restart(string scene) => Capture(() => Player.Start(scene));

    /// <summary>Runs player commands and returns what the game printed meanwhile.</summary>
    public static string Run(params string[] lines) => Capture(() => Array.ForEach(lines, Player.Run));

    public static string Capture(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string name) => Player.Find(name);
    public static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static Sprite Sprite(string path) => Resources.Load<Sprite>(path);
}
