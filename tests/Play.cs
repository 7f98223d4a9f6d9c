using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's world is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the example's scenes and commands, as a player would.</summary>
static class Play
{
    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "ball-game-tests");
    private static StringWriter output = new StringWriter();

    /// <summary>What the game has printed since the last call.</summary>
    public static string Output()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>Ends the running game and reads the save folder as a new run does; without keepSave it is emptied.</summary>
    public static void Boot(bool keepSave = false)
    {
        Engine.Reset();
        if (!keepSave && Directory.Exists(Dir)) Directory.Delete(Dir, true);
        Directory.CreateDirectory(Dir);
        Application.persistentDataPath = Dir;
        Console.SetOut(output);
        DataManager.LoadAllData();
    }

    public static void Start(bool keepSave = false)
    {
        Boot(keepSave);
        Host.Start(Dir);
        Output();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Named(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == name)?.gameObject;

    public static bool IsOpen(string name) => Named(name) != null;

    public static string Text(string name) => UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.gameObject.name == name).text;

    /// <summary>Saves progress in which the first levels are passed with these times and stars.</summary>
    public static void SaveProgress(params (float time, int stars)[] passed)
    {
        List<Level> levels = new List<Level>(LevelList.levelsList);
        for (int i = 0; i < passed.Length; i++)
        {
            levels[i].State = LevelStates.ACTIVE;
            levels[i].Passed = true;
            levels[i].BestTime = passed[i].time;
            levels[i].BestStars = passed[i].stars;
        }
        if (passed.Length < levels.Count) levels[passed.Length].State = LevelStates.ACTIVE;
        DataManager.SaveGameScore(levels);
    }

    /// <summary>Level 1 from the menu, past its countdown.</summary>
    public static void StartLevel1()
    {
        Run("click Play", "wait 2");
    }

    public static void WinLevel() => Run("drag 0 0 2 0", "drag 2 0 -2 0");
}
