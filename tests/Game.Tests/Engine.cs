using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Puts the engine stand-in and the game's static state back to a fresh start.</summary>
public static class Engine
{
    static readonly System.Collections.Generic.List<(FieldInfo, object)> initial = new System.Collections.Generic.List<(FieldInfo, object)>();

    static Engine()
    {
        foreach (System.Type type in typeof(Doll).Assembly.GetTypes())
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) initial.Add((field, field.GetValue(null)));
        }
    }

    public static readonly string Prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-prefs.txt");

    /// <summary>A new run; the saved preferences are kept only when asked.</summary>
    public static void Reset(bool keepPrefs = false)
    {
        Player.Reset();
        Player.SetPlayerPrefsFile(Prefs);
        if (!keepPrefs) System.IO.File.Delete(Prefs);
        // The game's static state starts afresh, as in a new run: every static field back to the
        // value its initializer gave it.
        foreach ((FieldInfo field, object value) in initial)
            field.SetValue(null, value is Hashtable ? new Hashtable() : value);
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

    /// <summary>A colour as a texture keeps it, 8 bits a channel.</summary>
    public static Color Stored(Color color) => Filled(1, 1, color).GetPixel(0, 0);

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
