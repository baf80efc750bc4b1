/*
 * Tests the splash, about page and dressing room by clicking at fixed GUI points on a 1191 x 670
 * screen and stepping frames. The checks read the character setup through Engine.Setup, pixels of
 * tagged doll parts through Engine.Pixel, PlayerPrefs entries, and the loaded level name. Drawer
 * and SwatchY turn a row index into a y position. Engine.Click's frame count lets the GUI react
 * before the next click. Most tests start with Engine.Start; the save test instead resets with
 * keepPrefs, so the preferences file written by Quit is read back on the next run.
 */
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>The splash and dressing levels, loaded through the example's builders and driven by clicks.</summary>
public class DressingTests
{
    // Dressing room GUI points on the 1191 x 670 screen: the character panel's tabs and drawer
    // icons, the colour picker's swatches and its Accept and Cancel buttons.
    const float Tab = 40, Appearance = 40, Activities = 104, Food = 168, Icon = 96;
    /// <summary>
    /// Drawer rows are 140.8 apart: Drawer(0) = 144, Drawer(3) = 566.4.
    /// </summary>
    static float Drawer(int i) => 144 + 140.8f * i;
    static float SwatchY(int i) => 157 + 80 * i;
    // A click low on the drawer's scroll bar pages it down to its end.
    const float ScrollBarX = 192, Paged = 398.8f;
    /// <summary>
    /// SwatchY(2) = 317 is red and SwatchY(3) = 397 is orange, as the tests below assert.
    /// </summary>
    const float SwatchX = 1116, AcceptX = 1080, CancelX = 1159, ButtonY = 589;

    /// <summary>
    /// Opens the dressing room with the first drawer entry clicked; tests then choose Drawer(0) for
    /// skin, Drawer(1) for eyes or Drawer(2) for hair inside it.
    /// </summary>
    static void OpenFace()
    {
        Engine.Start("dressing");
        Player.RunFrames(2);
        Engine.Click(Icon, Drawer(0));
    }

    [Fact]
    public void SplashPreloadsTheDollThenOpensTheDressingRoom()
    {
        Engine.Start("splashScreen");
        Player.RunFrames(60);
        Assert.Equal("splashScreen", Application.loadedLevelName);
        // After 60 frames the splash is still showing but has already cached the hair icons and
        // the front torso.
        Assert.True(Doll.celHashtable.ContainsKey("hairIcon_7"));
        Assert.True(Doll.celHashtable.ContainsKey("front_torso0"));
        // Dressing must load within 60 to 65 frames after that.
        int frames = Engine.RunUntilLevel("dressing", 200);
        Assert.InRange(frames, 60, 65);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AboutPageOpensLinksAndCloses()
    {
        Engine.Start("splashScreen");
        GUITexture bg = GameObject.Find("Background Image").guiTexture;
        Assert.Equal("art_splashscreen_tx", bg.texture.name);
        // Integer division puts this click at (1042, 586), which opens the about page.
        Engine.Click(1191 * 7 / 8, 670 * 7 / 8);
        Assert.Equal("art_about_tx", bg.texture.name);
        // Both clicks must print an OpenURL line to the console, captured here.
        string printed = Engine.Output(() => { Engine.Click(800, 240); Engine.Click(800, 370); });
        Assert.Contains("OpenURL http://greenfieldboard.example/", printed);
        Assert.Contains("OpenURL http://www.brightleafgames.example/", printed);
        // While the about page is open, 200 frames must not move on from the splash.
        Player.RunFrames(200);
        Assert.Equal("splashScreen", Application.loadedLevelName);
        // A click closes the about page and restores the splash art, and within the two frames
        // dressing loads.
        Engine.Click(100, 100, 2);
        Assert.Equal("art_splashscreen_tx", bg.texture.name);
        Assert.Equal("dressing", Application.loadedLevelName);
    }

    [Fact]
    public void SavedCharacterComesBackInTheNextRun()
    {
        Engine.Start("dressing");
        Player.RunFrames(2);
        XMLLoad x = new XMLLoad();
        // Changes the hair colour, the second outfit's colour and tofuPoints, then Quit must save
        // all three.
        x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0, "pink");
        x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0, "yellow");
        Doll.tofuPoints = 30;
        Player.Quit();

        // keepPrefs leaves the preferences file in place; the levels are registered again because
        // Reset clears them, and loading the splash must restore the saved values.
        Engine.Reset(keepPrefs: true);
        Levels.Register();
        Player.LoadLevel("splashScreen");
        Assert.Equal("pink", Engine.Setup("hairColor"));
        Assert.Equal("yellow", x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0));
        Assert.Equal(30, Doll.tofuPoints);
    }

    [Fact]
    public void PauseSavesAndQuits()
    {
        Engine.Start("dressing");
        Player.RunFrames(2);
        Player.Pause();
        Assert.True(Player.HasQuit);
        // Pausing must quit the player and write a preferences file that mentions skinColor.
        Assert.Contains("skinColor", System.IO.File.ReadAllText(Engine.Prefs));
    }

    [Fact]
    public void FaceAnimatesAtTwentyFourFramesASecond()
    {
        Engine.Start("dressing");
        Player.RunFrames(70);
        // Slot 2 of the head must change within 8 frames and be back to the same texture 4 frames
        // later.
        Texture open = GameObject.FindWithTag("head").renderer.materials[2].mainTexture;
        Player.RunFrames(8);
        Assert.NotSame(open, GameObject.FindWithTag("head").renderer.materials[2].mainTexture);
        Player.RunFrames(4);
        Assert.Same(open, GameObject.FindWithTag("head").renderer.materials[2].mainTexture);
    }

    [Fact]
    public void SkinColourRebuildsTheDollAndCancelPutsItBack()
    {
        OpenFace();
        Engine.Click(Icon, Drawer(0));
        // SwatchY(2) is red; picking it rebuilds both the limbs and the head before Accept or
        // Cancel is pressed.
        Engine.Click(SwatchX, SwatchY(2), 3);
        Assert.Equal("red", Engine.Setup("skinColor"));
        Assert.Equal(Color.red, Engine.Pixel("handLeft"));
        Assert.Equal(Color.red, Engine.Pixel("head"));
        // Cancel must restore peach and rebuild the doll; the compare goes through Stored because
        // texture pixels are 8-bit.
        Engine.Click(CancelX, ButtonY, 3);
        Assert.Equal("peach", Engine.Setup("skinColor"));
        Assert.Equal(Engine.Stored(Engine.Swatch("peach")), Engine.Pixel("handLeft"));
        Engine.Click(Icon, Drawer(0));
        Engine.Click(SwatchX, SwatchY(3), 3);
        // Accept keeps orange, and the lower leg is rebuilt in it.
        Engine.Click(AcceptX, ButtonY, 3);
        Assert.Equal("orange", Engine.Setup("skinColor"));
        Assert.Equal(Engine.Stored(Engine.Swatch("orange")), Engine.Pixel("legLowerLeft"));
    }

    [Fact]
    public void EyeColourColoursBothEyes()
    {
        OpenFace();
        Engine.Click(Icon, Drawer(1));
        // One swatch, SwatchY(5) green, sets both eye colour entries and colours head slot 3.
        Engine.Click(SwatchX, SwatchY(5), 3);
        Assert.Equal("green", Engine.Setup("leftEyeColor1"));
        Assert.Equal("green", Engine.Setup("rightEyeColor1"));
        Texture2D eye = (Texture2D)GameObject.FindWithTag("head").renderer.materials[3].mainTexture;
        Assert.Equal(Engine.Stored(Engine.Swatch("green")), eye.GetPixel(128, 128));
    }

    [Fact]
    public void HairDrawerSetsStyleAndColour()
    {
        OpenFace();
        Engine.Click(Icon, Drawer(2));
        // Drawer(3) selects style0003. The cel key ends with the colour's ToString text, so a
        // different hair colour is cached under a new key.
        Engine.Click(Icon, Drawer(3), 3);
        Assert.Equal("style0003", Engine.Setup("hairStyle"));
        Assert.True(Doll.celHashtable.ContainsKey("fronthairstyle0003rest00001" + Engine.Swatch("brown")));
        Engine.Click(SwatchX, SwatchY(4), 3);
        Assert.Equal("yellow", Engine.Setup("hairColor"));
        Assert.Equal(Engine.Stored(Engine.Swatch("yellow")), Engine.Pixel("head", 6));
        // Changing the colour must leave hair icon 0 in the cache.
        Assert.True(Doll.celHashtable.ContainsKey("hairIcon_0"));
    }

    [Fact]
    public void TopsAndBottomsSetTheOutfitAndItsColour()
    {
        Engine.Start("dressing");
        Player.RunFrames(2);
        // Drawer(1) on the Appearance tab opens tops, where Drawer(1) is the tshirt written to
        // outfit 0.
        Engine.Click(Icon, Drawer(1));
        Engine.Click(Icon, Drawer(1), 3);
        XMLLoad x = new XMLLoad();
        Assert.Equal("tshirt", x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0));
        Engine.Click(SwatchX, SwatchY(2), 3);
        Assert.Equal("red", x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0));
        Assert.Equal(Color.red, Engine.Pixel("armUpperLeft", 1));
        Assert.Equal(Color.red, Engine.Pixel("armLowerLeft"));
        // Accept, then a switch to Activities and back to Appearance, before the bottoms drawer at
        // Drawer(2) is opened.
        Engine.Click(AcceptX, ButtonY);
        Engine.Click(Activities, Tab);
        Engine.Click(Appearance, Tab);
        Engine.Click(Icon, Drawer(2));
        Engine.Click(Icon, Drawer(0), 3);
        Assert.Equal("short shorts", x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1));
        Engine.Click(SwatchX, SwatchY(0), 3);
        // SwatchY(0) is white, shown on the pelvis.
        Assert.Equal(Color.white, Engine.Pixel("pelvis"));
    }

    [Fact]
    public void ActivityAndBackgroundLoadTheActivitySplash()
    {
        Engine.Start("dressing");
        Engine.Click(Activities, Tab);
        // Drawer(0) chooses the walk activity and Drawer(2) the park background; both are saved to
        // PlayerPrefs and the walk splash loads.
        Engine.Click(Icon, Drawer(0));
        Engine.Click(Icon, Drawer(2), 2);
        Assert.Equal("walk", PlayerPrefs.GetString("Activity"));
        Assert.Equal("art_bg_park_tx", PlayerPrefs.GetString("Background"));
        Assert.Equal("towalk", Application.loadedLevelName);
        // Once through the splash, the walk level's background shows the saved texture.
        Player.RunFrames(300);
        Engine.Click(600, 300, 2);
        Assert.Equal("art_bg_park_tx", GameObject.Find("background").renderer.material.mainTexture.name);
    }

    [Fact]
    public void SwimLoadsItsSplash()
    {
        Engine.Start("dressing");
        Engine.Click(Activities, Tab);
        // A click at y 600 on the scroll bar pages the drawer; the entry drawn at Drawer(3) then
        // lies at 566.4 − 398.8 = 167.6.
        Engine.Click(ScrollBarX, 600);
        Engine.Click(Icon, Drawer(3) - Paged, 2);
        Assert.Equal("toswim", Application.loadedLevelName);
    }

    [Fact]
    public void FoodTabLoadsToEating()
    {
        Engine.Start("dressing");
        Engine.Click(Food, Tab, 2);
        Assert.Equal("toeating", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("splashScreen", "art_splashscreen_tx")]
    [InlineData("walk", "art_bg_bedroom_tx")]
    public void ToDressingShowsArtByThePreviousLevel(string previous, string art)
    {
        Engine.Start("splashScreen");
        Player.RunFrames(2);
        // Plants a right-side hair cel, which todressing must remove.
        Doll.celHashtable["rightSidehairstyle0000"] = new Texture2D(1, 1);
        // The "Level" preference chooses the art: the splash gives splash art, and walk gives the
        // bedroom.
        PlayerPrefs.SetString("Level", previous);
        Player.LoadLevel("todressing");
        GUITexture shown = GameObject.Find("Background Image").guiTexture;
        // One frame sets the art, clears the cel and loads dressing.
        Player.Frame();
        Assert.Equal(art, shown.texture.name);
        Assert.False(Doll.celHashtable.ContainsKey("rightSidehairstyle0000"));
        Assert.Equal("dressing", Application.loadedLevelName);
    }
}
