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
