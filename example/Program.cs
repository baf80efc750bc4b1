using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads a level (splashScreen by default) and reads commands from standard input,
/// one a line: wait N, click X Y, drag NAME TARGET, pause, quit. It prints each level load, the
/// log lines and each on-screen text that changed in a frame.
/// </summary>
public static class Program
{
    static readonly Dictionary<GUIText, string> shown = new Dictionary<GUIText, string>();

    public static void Main(string[] args)
    {
        Levels.Register();
        Player.LevelLoaded = name => Console.WriteLine("level " + name);
        Player.LoadLevel(args.Length > 0 ? args[0] : "splashScreen");
        string line;
        while (!Player.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "wait": Frames(int.Parse(words[1])); break;
                case "click": Player.Click(float.Parse(words[1]), float.Parse(words[2])); Frames(1); break;
                case "drag": Drag(words[1], words[2]); break;
                case "pause": Player.Pause(); break;
                case "quit": Player.Quit(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        Player.Quit();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Player.HasQuit; i++)
        {
            Player.Frame();
            foreach (GUIText text in Player.Texts())
                if (!shown.TryGetValue(text, out string old) || old != text.text)
                {
                    shown[text] = text.text;
                    if (text.text.Length > 0) Console.WriteLine("[" + text.name + "] " + text.text.Replace("\n", " / "));
                }
        }
    }

    /// <summary>Presses on an object, moves the mouse over another until the first has followed, and releases.</summary>
    public static void Drag(string name, string target)
    {
        GameObject item = GameObject.Find(name), goal = GameObject.Find(target);
        if (!item || !goal) { Console.WriteLine("no object named " + (!item ? name : target)); return; }
        Player.MouseDown(Camera.main.WorldToScreenPoint(item.transform.position));
        Frames(1);
        Player.MouseMove(Camera.main.WorldToScreenPoint(goal.transform.position));
        for (int i = 0; i < 60 && item && Distance(item, goal) > 0.1f; i++) Frames(1);
        Player.MouseUp();
        Frames(1);
    }

    static float Distance(GameObject a, GameObject b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        return new Vector2(d.x, d.z).magnitude;
    }
}
