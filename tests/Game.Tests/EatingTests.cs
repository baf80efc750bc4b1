/*
 * Tests the eating levels by clicking a food group and an item in the quickselect drawer, then
 * dragging the spawned "(Clone)" object onto the mouth with Program.Drag. The checks cover the
 * Doll vital counters, QuickselectScrollDrawer and Television statics, food transforms and UVs,
 * and the "thought" text sampled frame by frame. Open loads the eating level and runs one frame
 * before any clicks, and Eat chains group, item and drag in that order. Thoughts turns a run of
 * frames into the list of distinct consecutive remarks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The eating levels, loaded through the example's builders, fed with clicks and drags.</summary>
public class EatingTests
{
    // GUI points on the 1191 x 670 screen: the food group buttons and the drawer's food buttons.
    static void Category(int i) => Engine.Click(1061, 150 + 50 * i);
    /// <summary>
    /// Item rows are 80 apart, starting at y 165; two frames let the food spawn.
    /// </summary>
    static void Food(int i) => Engine.Click(1131, 165 + 80 * i, 2);
    static Vector3 Screen(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);
    /// <summary>
    /// Unity names an instantiated prefab with a "(Clone)" suffix.
    /// </summary>
    static GameObject Plate(string prefab) => GameObject.Find(prefab + "(Clone)");

    /// <summary>Loads the eating level and runs its first frame, as a player arriving there.</summary>
    static void Open()
    {
        Engine.Start("eating");
        Player.Frame();
    }

    static void Eat(int category, int item, string prefab)
    {
        Category(category);
        Food(item);
        // Dropping on the object named "mouth" is what counts as eating.
        Program.Drag(prefab + "(Clone)", "mouth");
    }

    static void Tap(GameObject food)
    {
        // Press and release, each followed by a frame, so the food sees a full click at its screen
        // position.
        Player.MouseDown(Screen(food));
        Player.Frame();
        Player.MouseUp();
        Player.Frame();
    }

    static List<string> Thoughts(int frames)
    {
        List<string> said = new List<string>();
        for (int i = 0; i < frames; i++)
        {
            Player.Frame();
            GameObject thought = GameObject.Find("thought");
            // A text is added only when it differs from the last one recorded, so a remark that
            // vanishes and returns unchanged is listed once.
            if (thought && (said.Count == 0 || said[said.Count - 1] != thought.guiText.text)) said.Add(thought.guiText.text);
        }
        return said;
    }

    [Fact]
    public void ToEatingPreloadsFaceAndChewFramesThenLoadsEating()
    {
        Engine.Start("toeating");
        int frames = Engine.RunUntilLevel("eating", 300);
        // Eating must load 243 to 245 frames after the splash starts, with the chew cels cached by
        // then.
        Assert.InRange(frames, 243, 245);
        Assert.True(Doll.celHashtable.ContainsKey("frontmouthstyle0000rest10001"));
        Assert.True(Doll.celHashtable.ContainsKey("front_torso0"));
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void DrawerPicksAGroupAndPutsOneUnmovedFoodOnThePlate()
    {
        Open();
        // A table cleared to null must be read again on the next frame.
        XMLLoad.xmlHashtable = null;
        Player.Frame();
        Assert.NotNull(XMLLoad.xmlHashtable);
        Category(2);
        // Group 2 tints the drawer background.
        Assert.Equal(new Color(0.894f, 0.718f, 0.467f), GameObject.FindWithTag("ui_quickselect_background_gt").guiTexture.color);
        Food(0);
        GameObject oatmeal = Plate("grains_oatmeal_pf");
        // A food that has not been touched sits exactly at spawnWorldPoint.
        Assert.Equal(QuickselectScrollDrawer.spawnWorldPoint, oatmeal.transform.position);
        Food(1);
        // Choosing a second food destroys the first, and a destroyed object tests false.
        Assert.False(oatmeal);
        Assert.True(Plate("grains_whitebread_pf"));
        // The done button returns to dressing.
        Engine.Click(1140, 636, 2);
        Assert.Equal("dressing", Application.loadedLevelName);
    }

    [Fact]
    public void FruitIsEatenTheDollChewsTheTvOpensAndTheDollRemarks()
    {
        Open();
        Eat(0, 0, "fruits_apple_pf");
        Assert.Equal(1, Doll.vital1);
        Assert.Equal("chew", Doll.nextAction);
        Assert.Equal("fruits_apple_tx", Television.iconTexture.name);
        List<string> said = Thoughts(1);
        Assert.Equal("chew", Doll.action);
        said.AddRange(Thoughts(60));
        // "ruit" matches both "Fruit" and "fruit".
        Assert.Contains(said, s => s.Replace("\n", " ").Contains("ruit"));
        Assert.Contains(GameObject.Find("caption").guiText.text, new[] { "Fruit", "Vitamin C" });
        Assert.Equal(Television.iconTexture, GameObject.Find("icon").guiTexture.texture);
        Assert.Empty(Player.Errors);
    }

    [Theory]
    [InlineData(0, 2, 1)]
    [InlineData(1, 2, 0)]
    public void GrainsCountTowardWholeGrainOnlyWhenWhole(int item, int grains, int whole)
    {
        Open();
        // Starting from 1, either grain raises vital3 to 2; only oatmeal also raises vital8.
        Doll.vital3 = 1;
        Eat(2, item, item == 0 ? "grains_oatmeal_pf" : "grains_whitebread_pf");
        Assert.Equal(grains, Doll.vital3);
        Assert.Equal(whole, Doll.vital8);
        List<string> said = Thoughts(3);
        Assert.Contains(said, s => item == 0 ? s.Contains("Grain") : s.Contains("Whole Grain") || s.Contains("whole grain"));
    }

    [Fact]
    public void WaterIsABeverageAndOtherFoodsAreSometimesFoods()
    {
        Open();
        Eat(5, 0, "beverages_water_pf");
        Assert.Equal(1, Doll.vital6);
        // Water counts in vital6 and sets the water flag; the cookie counts in vital7.
        Assert.True(QuickselectScrollDrawer.water);
        Eat(6, 0, "sometimesFoods_cookie_pf");
        Assert.Equal(1, Doll.vital7);
    }

    [Fact]
    public void FoodReleasedAwayFromTheMouthStays()
    {
        Open();
        Category(0);
        Food(0);
        GameObject apple = Plate("fruits_apple_pf");
        Player.MouseDown(Screen(apple));
        Player.Frame();
        // The apple is dragged away for 30 frames and released there: it stays, falls with
        // gravity, is not eaten, and has left the spawn point.
        Player.MouseMove(new Vector3(300, 300, 0));
        Player.RunFrames(30);
        Player.MouseUp();
        Player.RunFrames(2);
        Assert.True(apple);
        Assert.True(apple.rigidbody.useGravity);
        Assert.Equal(0, Doll.vital1);
        Assert.NotEqual(QuickselectScrollDrawer.spawnWorldPoint.x, apple.transform.position.x);
    }

    [Fact]
    public void TapsTurnAOneFrameFoodAndStepASpriteFood()
    {
        Open();
        Category(0);
        Food(0);
        GameObject apple = Plate("fruits_apple_pf");
        Tap(apple);
        Quaternion before = apple.transform.rotation;
        Tap(apple);
        // The second tap turns the apple 45 degrees, compared to one decimal place.
        Assert.Equal(45, Quaternion.Angle(before, apple.transform.rotation), 1);

        Open();
        Category(6);
        Food(0);
        GameObject cookie = Plate("sometimesFoods_cookie_pf");
        Tap(cookie);
        Tap(cookie);
        // After two taps, the cookie shows the second of four columns, each a quarter of the sheet
        // wide, one row tall.
        Assert.Equal(new Vector2(0.25f, 0), cookie.renderer.material.mainTextureOffset);
        Assert.Equal(new Vector2(0.25f, 1), cookie.renderer.material.mainTextureScale);

        // On a sheet of two rows, the fifth frame is the first of the second row.
        Open();
        // Setting uvtiley to 2 gives the first cookie two rows, so each row is half the sheet
        // high.
        new XMLLoad().SetTier6Value(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", 6, "item", 0, "uvtiley", 0, "2");
        Category(6);
        Food(0);
        cookie = Plate("sometimesFoods_cookie_pf");
        for (int i = 0; i < 5; i++) Tap(cookie);
        Assert.Equal(new Vector2(0, 0.5f), cookie.renderer.material.mainTextureOffset);
    }

    [Fact]
    public void DollAsksForTheDrawerThenTheFood()
    {
        Engine.Start("eating");
        // Nothing is said for 85 frames; within the next 10, the first hint appears.
        Assert.Empty(Thoughts(85));
        Assert.StartsWith("Click on the tabs", Thoughts(10)[0]);
        Category(0);
        List<string> said = Thoughts(300);
        // Once a group is open, the last remark asks for a drag.
        Assert.StartsWith("Drag your food", said[said.Count - 1]);
    }

    [Fact]
    public void IdleDollRemarksOnTheServingsOnceThenGivesTips()
    {
        Open();
        Eat(0, 0, "fruits_apple_pf");
        // Over 1100 idle frames, the second remark comments on the servings, and no later "still
        // hungry" text appears after it.
        List<string> said = Thoughts(1100);
        Assert.True(said.Count >= 3);
        string remark = said[1].Replace("\n", " ");
        Assert.True(remark.StartsWith("Thanks, I needed that!") || remark.StartsWith("I'm still hungry."), remark);
        Assert.DoesNotContain(said, s => s.Replace("\n", " ").StartsWith("I'm still hungry") && s != said[1]);
    }
}
