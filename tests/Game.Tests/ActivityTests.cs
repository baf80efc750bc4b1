/*
 * Tests the activity levels and the TV level by driving the game through Player frames and Engine
 * clicks at fixed screen points. Reach enters each level the way a player does: it loads the
 * level's "to" splash, waits out the preload, and clicks through. The assertions then read the
 * Doll statics, textures on tagged objects and the loaded level name. Engine.Start resets all of
 * the game's static state, while Reach with fresh: false loads over the current run. Tests that
 * need values such as Doll.vital9 to carry from one visit to the next rely on that second path.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The activity and TV levels, reached through their splash levels and the example's builders.</summary>
public class ActivityTests
{
    /// <summary>
    /// The Tap point is clicked to keep the pace, and on the TV level it moves the picture; the
    /// Done point leaves for the dressing room.
    /// </summary>
    const float TapX = 1127, TapY = 64, DoneX = 1120, DoneY = 630;

    /// <summary>Runs the splash until its preload is done, presses, and returns once the level is loaded.</summary>
    static void Reach(string level, bool fresh = true)
    {
        // fresh starts a new run with reset statics and registered levels; otherwise the splash
        // loads over the current run, so Doll state built earlier survives.
        if (fresh) Engine.Start("to" + level);
        else Player.LoadLevel("to" + level);
        // 300 frames give the splash time to finish its preload; the next assert shows the splash
        // does not leave by itself.
        Player.RunFrames(300);
        Assert.Equal("to" + level, Application.loadedLevelName);
        // One click and one frame must be enough to move from the splash into the activity.
        Engine.Click(600, 300);
        Player.Frame();
        Assert.Equal(level, Application.loadedLevelName);
    }

    static void Tap()
    {
        // 40 clicks, each followed by 6 frames, so a burst of taps spans 240 frames.
        for (int i = 0; i < 40; i++) Engine.Click(TapX, TapY, 6);
    }

    [Theory]
    [InlineData("walk")]
    [InlineData("jog")]
    [InlineData("bike")]
    [InlineData("swim")]
    [InlineData("skate")]
    [InlineData("boarding")]
    public void TapsKeepThePaceThenTheDollPantsAndGoesBack(string level)
    {
        Reach(level);
        Player.RunFrames(40);
        Assert.NotEmpty(Doll.tempCelHashtable);
        // Groups the preloaded cels by key, dropping the level name, its separator and any
        // trailing 0–3 digits; with level "walk", a key "walk_torso01" gives "torso". Each group
        // name is used as a tag, and the tagged object must show one of that group's textures.
        foreach (IGrouping<string, DictionaryEntry> cels in Doll.tempCelHashtable.Cast<DictionaryEntry>().GroupBy(e => ((string)e.Key).Substring(level.Length + 1).TrimEnd('0', '1', '2', '3')))
            Assert.Contains(GameObject.FindWithTag(cels.Key).renderer.materials, m => cels.Any(c => ReferenceEquals(c.Value, m.mainTexture)));
        Vector2 scrolled = GameObject.Find("background").renderer.material.mainTextureOffset;
        Tap();
        Assert.Equal(level, Application.loadedLevelName);
        // Tapping must move the scrolling background while the level stays loaded.
        Assert.NotEqual(scrolled, GameObject.Find("background").renderer.material.mainTextureOffset);
        bool panted = false;
        // Steps up to 4000 frames while the level is still loaded and records whether Doll.action
        // was ever "pant" on the way out.
        for (int i = 0; i < 4000 && Application.loadedLevelName == level; i++, Player.Frame()) panted |= Doll.action == "pant";
        Assert.True(panted);
        Assert.Equal("dressing", Application.loadedLevelName);
        // The activity bar ends within 1..12, and the pace is back to normal speed.
        Assert.InRange(Doll.vital9, 1, 12);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Player.Errors);
    }

    [Theory]
    [InlineData("jog")]
    [InlineData("bike")]
    [InlineData("boarding")]
    public void TheBackgroundScrollsOnAPortraitScreen(string level)
    {
        // Reset and Register are called by hand instead of Engine.Start, so the portrait screen
        // size set after the reset is still in force when the splash loads.
        Engine.Reset();
        Levels.Register();
        Player.SetScreenSize(670, 1191);
        Reach(level, fresh: false);
        Player.RunFrames(60);
        float scrolled = GameObject.Find("background").renderer.material.mainTextureOffset.x;
        // The offset must have moved forward and stayed finite on a tall screen; the value is
        // shown on failure.
        Assert.True(scrolled > 0 && !float.IsInfinity(scrolled), scrolled.ToString());
    }

    [Fact]
    public void TheActivityBarAddsUpOverTwoActivities()
    {
        Reach("walk");
        Tap();
        // The second visit loads without a reset, so vital9 from the first walk is kept and must
        // grow.
        Engine.RunUntilLevel("dressing", 4000);
        int afterWalk = Doll.vital9;
        Reach("walk", fresh: false);
        Tap();
        Engine.RunUntilLevel("dressing", 4000);
        Assert.True(Doll.vital9 > afterWalk);
    }

    [Fact]
    public void TapsDuringSkatesPantAreIgnored()
    {
        Reach("skate");
        Animation actor = GameObject.Find("actor").animation;
        // Waits up to 1000 frames for the skate pant clip before tapping during it.
        for (int i = 0; i < 1000 && !actor.IsPlaying("rollerSkate_pant"); i++) Player.Frame();
        float pace = Time.timeScale;
        Engine.Click(TapX, TapY);
        Assert.True(actor.IsPlaying("rollerSkate_pant"));
        // A tap during the pant must leave the clip playing and must not raise the time scale.
        Assert.True(Time.timeScale <= pace);
    }

    [Theory]
    [InlineData("walk")]
    [InlineData("bike")]
    [InlineData("swim")]
    [InlineData("tv")]
    public void DoneReturnsAtOnce(string level)
    {
        Reach(level);
        // Cel keys taken before Done, except right-side hair ones, must all still be cached after
        // the return.
        string[] kept = Doll.celHashtable.Keys.Cast<string>().Where(k => !k.Contains("rightSidehair")).ToArray();
        Engine.Click(DoneX, DoneY, 2);
        Assert.Equal("dressing", Application.loadedLevelName);
        Assert.All(kept, k => Assert.True(Doll.celHashtable.ContainsKey(k)));
    }

    [Fact]
    public void TvMovesAFoodPictureThenReturnsAfterThirtySeconds()
    {
        Reach("tv");
        GameObject screen = GameObject.Find("ui_quickselect_background_gt");
        Player.RunFrames(2);
        // Two frames after loading, the TV screen shows a texture whose name ends in "_tx".
        Assert.EndsWith("_tx", screen.guiTexture.texture.name);
        Vector3 first = screen.transform.position;
        Player.RunFrames(61);
        Vector3 second = screen.transform.position;
        Assert.NotEqual(first, second);
        Engine.Click(TapX, TapY, 2);
        Assert.NotEqual(second, screen.transform.position);
        // The level must return to dressing between 800 and 840 frames after the checks above.
        Assert.InRange(Engine.RunUntilLevel("dressing", 1000), 800, 840);
    }
}
