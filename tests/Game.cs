using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the game as the example does and plays the player's commands.</summary>
static class Game
{
    /// <summary>A fresh start, with the stored settings gone unless it is a restart.</summary>
    internal static void Start(bool restart = false)
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "plushies-tests-prefs.txt");
        if (!restart)
            File.Delete(PlayerPrefs.path);
        Random.InitState(1);
        Scenes.Start();
    }

    /// <summary>From the start into the training level, through the countdown and the tutorial: round one plans.</summary>
    internal static void Training()
    {
        Start();
        Play("click Play", "click Training", "wait 4.2", "click Next", "click Next");
    }

    internal static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Player.Do(command);
    }

    internal static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>The first text of an active object; null when none is shown.</summary>
    internal static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    internal static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
}
