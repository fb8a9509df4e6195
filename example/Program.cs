/*
 * Drives the host from text input. Main may point persistentDataPath at the first argument. It
 * then calls Start, which registers the scenes, loads index 0 and steps one frame. Each line read
 * until end of input goes to Command, and an exception is printed after "? " without ending the
 * loop.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the scenes and prefabs, loads the first scene, runs frames and takes
/// typed commands until the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // A relative path is resolved against the current directory.
            Application.persistentDataPath = Path.GetFullPath(args[0]);
        }
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    /// <summary>Registers everything the game loads and opens the loading scene.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Step();
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" are skipped.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "run":
                EngineHost.Run(Number(words[1]));
                break;
            case "click":
                var target = Host.Find(words[1]);
                // A path that matches no active object and a failed click both print the same
                // "nothing to click" line.
                Console.WriteLine(target != null && EngineHost.Click(target) ? "clicked " + words[1] : "nothing to click at " + words[1]);
                break;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "drag":
                // The fifth number is optional; without it the drag runs over 10 frames.
                EngineHost.Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])),
                    words.Length > 5 ? int.Parse(words[5]) : 10);
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                EngineHost.Step();
                break;
            case "texts":
                foreach (var text in Host.VisibleTexts()) Console.WriteLine(text);
                break;
            case "objects":
                foreach (var go in EngineHost.Objects)
                {
                    var path = Host.PathOf(go.transform);
                    // With no prefix every active object is listed; "objects UIRoot" keeps only
                    // paths that start with "UIRoot".
                    if (go.activeInHierarchy && (words.Length < 2 || path.StartsWith(words[1]))) Console.WriteLine(path);
                }
                break;
            default:
                Console.WriteLine("commands: run <seconds> | click <path> | key <KeyCode> | drag <x1> <y1> <x2> <y2> [frames] | scene <name> | texts | objects [prefix]");
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
