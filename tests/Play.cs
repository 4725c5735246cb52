using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the game as the start does and acts through the start's own commands.</summary>
static class Play
{
    /// <summary>A fresh install with these saved settings, started from the splash to the menu.</summary>
    public static MainMenu Menu(params (string key, int value)[] prefs)
    {
        Fresh(prefs);
        Program.Open();
        return Object.FindObjectOfType<MainMenu>();
    }

    /// <summary>The gameplay scene with the level and bike stored as the menu stores them.</summary>
    public static Gameplay Ride(int level, int bike = 0, params (string key, int value)[] prefs)
    {
        Fresh(prefs.Append((GameConstants.LevelSelected, level)).Append((GameConstants.VehicleSelected, bike)).ToArray());
        Scenes.Register();
        Engine.Load(GameConstants.GamePlayScene);
        Engine.Frame();
        return Object.FindObjectOfType<Gameplay>();
    }

    static void Fresh((string key, int value)[] prefs)
    {
        Engine.Reset();
        Gameplay.loadFromCheckpoint = false;
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Command(command);
    }

    public static bool Saw(string line) => Engine.Printed.Contains(line);

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
}
