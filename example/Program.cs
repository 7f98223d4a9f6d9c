// The host: does the Unity player's part for this game. It builds the scenes (Scenes.cs), runs the
// frames and takes typed commands:
//   click NAME | drag X1 Y1 X2 Y2 | key escape | wait SECONDS | show | quit
// Usage: dotnet run --project example -- [--data DIR] [--android] [--no-sign-in]
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = "save";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--android") Application.platform = RuntimePlatform.Android;
            else if (args[i] == "--no-sign-in") Social.signInFails = true;
        }
        Host.Start(data);
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
        if (!Engine.quitting) Application.Quit();
    }
}

public static class Host
{
    /// <summary>Sets the save folder before any script runs, then loads scene 0 and opens the menu.</summary>
    public static void Start(string dataDir)
    {
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = Path.GetFullPath(dataDir);
        Engine.Reset();
        if (!SceneManager.GetSceneByBuildIndex(0).IsValid()) Scenes.Register();
        Engine.LoadScene(0);
        Frames(3);
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "click": Click(w[1]); break;
            case "drag": Drag(new Vector2(float.Parse(w[1]), float.Parse(w[2])), new Vector2(float.Parse(w[3]), float.Parse(w[4]))); break;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1], true)); Frames(3); break;
            case "wait": Frames((int)Math.Round(float.Parse(w[1]) / Time.deltaTime)); break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitting; i++) Engine.Step();
    }

    /// <summary>Taps the active button whose object has that name.</summary>
    private static void Click(string name)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null)
        {
            Console.WriteLine("no button: " + name);
            return;
        }
        button.onClick.Invoke();
        Frames(3);
    }

    /// <summary>Presses, moves to the other point over 20 frames, holds there 15 frames and releases.</summary>
    private static void Drag(Vector2 from, Vector2 to)
    {
        Pointer(from, TouchPhase.Began, true);
        for (int i = 1; i <= 20; i++) Pointer(from + (to - from) * (i / 20f), TouchPhase.Moved, true);
        for (int i = 0; i < 15; i++) Pointer(to, TouchPhase.Stationary, true);
        Pointer(to, TouchPhase.Ended, false);
        Frames(3);
    }

    private static void Pointer(Vector2 position, TouchPhase phase, bool held)
    {
        if (Application.platform == RuntimePlatform.Android) Engine.SetTouch(position, phase);
        else Engine.SetMouse(position, held);
        Frames(1);
    }

    /// <summary>The scene, the open panels, each active text and picture, and whether each star is lit.</summary>
    private static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string path = t.gameObject.name;
            for (Transform p = t.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            if (t.gameObject.name.EndsWith("Panel")) Console.WriteLine("panel: " + path);
            if (text != null) Console.WriteLine(path + ": " + text.text);
            if (image != null && image.sprite != null) Console.WriteLine(path + ": [" + image.sprite.name + "]");
            if (image != null && t.gameObject.name.StartsWith("Star")) Console.WriteLine(path + ": " + (image.color.r >= 1 ? "lit" : "dim"));
        }
    }
}
