// The start: does Unity's part for the game's scripts. It lays out the scenes (Scenes.cs), opens
// the splash and runs it until the menu is open, then turns each typed line into the player's
// input, followed by one frame. Saved settings live in PlayerPrefs.txt in the working folder.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Engine.Reset("PlayerPrefs.txt");
        Open();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
        PlayerPrefs.Save();
    }

    /// <summary>Registers the layouts, opens the splash and runs frames until the menu has started.</summary>
    public static void Open()
    {
        Scenes.Register();
        Engine.Load("Splash");
        do
            Engine.Frame();
        while (SceneManager.GetActiveScene().name != GameConstants.MainMenuScene);
        Engine.Frame();
    }

    /// <summary>Runs one command and then one frame; false for quit.</summary>
    public static bool Command(string line)
    {
        Console.WriteLine("> " + line);
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        if (words[0] == "quit")
            return false;
        Engine.Do(() =>
        {
            switch (words[0])
            {
                case "call": Call(rest); break;
                case "click": Engine.Click(Find(rest)); break;
                case "gui": Engine.PressGui(rest); break;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(rest)); break;
                case "enter":
                case "exit":
                    var bike = GameObject.FindGameObjectWithTag(GameConstants.PlayerTag).GetComponent<Collider>();
                    Engine.Trigger(bike, Find(rest), words[0] == "enter");
                    break;
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "load": Engine.Load(rest); break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
        });
        Engine.Frame();
        return true;
    }

    /// <summary>What a Button's persistent onClick does: Component.Method [arg] on the first active script of that type.</summary>
    static void Call(string text)
    {
        var parts = text.Split(' ', 2);
        var name = parts[0].Split('.');
        var type = typeof(GameConstants).Assembly.GetType(name[0], true);
        var script = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + name[0]);
        var method = type.GetMethod(name[1]) ?? throw new ArgumentException("no method " + parts[0]);
        var args = method.GetParameters().Select(p => Convert.ChangeType(parts[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(script, args);
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
}
