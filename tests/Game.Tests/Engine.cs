using System.Collections;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Puts the engine stand-in and the game's static state back to a fresh start.</summary>
public static class Engine
{
    public static void Reset()
    {
        Player.Reset();
        Player.SetPlayerPrefsFile(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-prefs.txt"));
        System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-prefs.txt"));
        XMLLoad.xmlHashtable = null;
        Doll.celHashtable = null;
        Doll.tempCelHashtable = new Hashtable();
        Doll.action = Doll.nextAction = Doll.lastAction = "rest";
        Doll.actionChanged = true;
        Doll.tofuPoints = 0;
        Doll.vital1 = Doll.vital2 = Doll.vital3 = Doll.vital4 = Doll.vital5 = Doll.vital6 = Doll.vital7 = Doll.vital8 = Doll.vital9 = 0;
    }

    /// <summary>Starts the game at a level through the example's builders.</summary>
    public static void Start(string level)
    {
        Reset();
        Levels.Register();
        Player.LoadLevel(level);
    }

    /// <summary>Runs frames until the level changes or the count runs out; returns the frames run.</summary>
    public static int RunUntilLevel(string level, int most)
    {
        for (int i = 1; i <= most; i++)
        {
            Player.Frame();
            if (Application.loadedLevelName == level) return i;
        }
        return -1;
    }

    public static void Click(float x, float y, int frames = 1)
    {
        Player.Click(x, y);
        Player.RunFrames(frames);
    }

    /// <summary>What the code under test prints while the action runs.</summary>
    public static string Output(System.Action action)
    {
        System.IO.TextWriter old = System.Console.Out;
        System.IO.StringWriter captured = new System.IO.StringWriter();
        System.Console.SetOut(captured);
        try { action(); } finally { System.Console.SetOut(old); }
        return captured.ToString();
    }

    public static string Setup(string tag) => new XMLLoad().GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, tag, 0) as string;

    public static Color Swatch(string name) => new Utilities().GetSwatchColor(XMLLoad.xmlHashtable, name);

    public static Color Pixel(string tag, int slot = 0) => ((Texture2D)GameObject.FindWithTag(tag).renderer.materials[slot].mainTexture).GetPixel(30, 30);

    /// <summary>Reads the shipped uiInit into the game's table, as AlphaOmegaScript does.</summary>
    public static Hashtable LoadTable() => XMLLoad.xmlHashtable = new XMLLoad().ReadXMLIntoHashTable("uiInit");

    public static Texture2D Filled(int width, int height, Color color)
    {
        Texture2D t = new Texture2D(width, height);
        Color[] pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
        t.SetPixels(pixels);
        return t;
    }
}
