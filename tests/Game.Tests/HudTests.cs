/*
 * Drives the HUD and small scene components end to end: each test starts the engine on the
 * "dressing" scene, sets static Doll fields or adds components, steps the loop with Player.Frame
 * or RunFrames, and then reads back objects found by name. Results are checked through transform
 * scale, GUIText text, rotations and material texture settings. Values set on Doll show up only
 * after at least one frame has run.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The HUD kept across levels, and the parts a scene or a caller uses.</summary>
public class HudTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing name, so a misspelt object makes this throw a
    /// NullReferenceException rather than fail an assert.
    /// </summary>
    static float Width(string name) => GameObject.Find(name).transform.localScale.x;

    [Fact]
    public void VitalBarsFollowServingsAndShowTheExcess()
    {
        Engine.Start("dressing");
        // The three servings cover three cases: one bar under its max, one bar over its max, and
        // one bar equal to its max.
        Doll.vital1 = 2;
        Doll.vital2 = 6;
        Doll.vital8 = 9;
        Player.Frame();
        Assert.Equal(0.1f, Width("Vital1 - Fruit"), 3);
        Assert.Equal(0.15f, Width("vital1Max"), 3);
        Assert.Equal(0.2f, Width("Vital2 - Vegetable"), 3);
        // With 6 servings the bar holds at 0.2 while the max overlay widens to 0.3 and turns dark
        // grey. That grey overlay is how the excess is shown.
        Assert.Equal(0.3f, Width("vital2Max"), 3);
        Assert.Equal(new Color(.125f, .125f, .125f), GameObject.Find("vital2Max").guiTexture.color);
        Assert.Equal(0.15f, Width("Vital8 - Whole Grain"), 3);
        // At 9 servings the bar and max overlay are both 0.15 wide.
        Assert.Equal(0.15f, Width("vital8Max"), 3);
    }

    [Fact]
    public void TofuPointsAddActivityAndBonuses()
    {
        Engine.Start("dressing");
        // The stored points are set before LoadLevel so they carry into the level; the vitals are
        // set after it.
        Doll.tofuPoints = 100;
        Player.LoadLevel("dressing");
        Doll.vital9 = 20;
        Doll.vital1 = 3;
        Player.Frame();
        // The expected total is 126. N0 formats it with the current culture's group separators, so
        // the text matches however the HUD formats it.
        Assert.Equal((100 + 12 + 2 + 2 + 10).ToString("N0"), GameObject.Find("TofuPoints").guiText.text);
    }

    [Fact]
    public void ClockShowsGameTimeAndTurnsHands()
    {
        Engine.Start("dressing");
        // After 900 frames the digital clock is expected to read 7:24 AM.
        Player.RunFrames(900);
        Assert.Equal("7:24 AM", GameObject.Find("Clock").guiText.text);
        GameObject.Find("Clock").GetComponent<Clock>().isAnalog = true;
        // One frame runs after switching to analog so the hands are placed before the starting
        // rotation is captured.
        Player.Frame();
        Quaternion start = GameObject.Find("clock_minute_hand").transform.rotation;
        Player.RunFrames(30);
        // 30 more frames turn the minute hand by 360/3600 × 48 = 4.8 degrees, which is 0.1 degree
        // per game second over 48 game seconds, with a 1 degree tolerance.
        Assert.Equal(360f / 60 / 60 * 48, Quaternion.Angle(start, GameObject.Find("clock_minute_hand").transform.rotation), 1);
    }

    [Fact]
    public void CaptionPostsOnceAndGoesAfterItsDuration()
    {
        Engine.Start("dressing");
        Caption caption = new Caption(1f);
        caption.NewMessage("Hello there");
        caption.UpdateMessage();
        Player.Frame();
        Assert.Equal("Hello there", GameObject.Find("bubbles_action_pf(Clone)").guiText.text);
        // Posting the same text again must leave messageChanged false, so the bubble is not
        // re-posted.
        caption.NewMessage("Hello there");
        Assert.False(caption.messageChanged);
        for (int i = 0; i < 31; i++) { caption.UpdateMessage(); Player.Frame(); }
        // After 31 updates past a 1 second duration, the clone is gone. Assert.False relies on
        // UnityEngine.Object's implicit bool conversion, which is false for null.
        Assert.False(GameObject.Find("bubbles_action_pf(Clone)"));
    }

    [Fact]
    public void BeansPoopAndRicePrintWhatTheyRead()
    {
        Engine.Start("dressing");
        Assert.Equal("your fart was stinky", new Poop().Fart());
        // Engine.Output captures whatever is printed while the action runs; here, what the Beans
        // component prints on creation.
        string beans = Engine.Output(() => new GameObject("beans", typeof(Beans)));
        Assert.Contains("tier4Name is fruits", beans);
        Assert.Contains("itemName is apple", beans);
        Assert.Contains("itemColor x:0 y:1 & z...1", beans);
        string dir = Directory.GetCurrentDirectory();
        // The current directory moves to the parent of the data path so the relative
        // "Assets/Resources" lookup resolves. The finally block restores it even if an assert
        // fails.
        Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.dataPath));
        try
        {
            Rice rice = null;
            string printed = Engine.Output(() => rice = new GameObject("rice", typeof(Rice)).GetComponent<Rice>());
            Assert.Equal(Directory.GetFiles("Assets/Resources", "*_pf*").Length, rice.prefabArray.Length);
            // Rice prints only the first word of the operating-system string.
            Assert.Equal(SystemInfo.operatingSystem.Split(' ')[0], printed.Trim());
        }
        finally { Directory.SetCurrentDirectory(dir); }
        // Where there is no Assets/Resources folder, as in a built player, there is nothing to count.
        Assert.Empty(new GameObject("rice", typeof(Rice)).GetComponent<Rice>().prefabArray);
    }

    [Fact]
    public void DollBodyAndSpriteCellOffsetRunInTheLoop()
    {
        Engine.Start("dressing");
        GameObject holder = new GameObject("body", typeof(DollBody));
        holder.GetComponent<DollBody>().doll_body = Resources.Load("doll_body_pf") as GameObject;
        GameObject other = new GameObject("other body", typeof(DollBody));
        other.GetComponent<DollBody>().doll_body = Resources.Load("ui_launchpad_pf") as GameObject;
        GameObject sprite = new GameObject("sprite", typeof(MeshRenderer), typeof(SpriteCellOffset));
        // 105 frames give both DollBody holders time to spawn their prefabs and the sprite time to
        // step through its cells.
        Player.RunFrames(105);
        GameObject body = GameObject.Find("doll_body_pf(Clone)");
        // Only the doll_body clone gets this exact position; the launchpad clone is checked for
        // rotation alone.
        Assert.Equal(new Vector3(9.6f, 0.01f, -8), body.transform.position);
        Assert.True(Quaternion.Angle(Quaternion.Euler(270, 180, 0), body.transform.rotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(270, 180, 0), GameObject.Find("ui_launchpad_pf(Clone)").transform.rotation) < 0.1f);
        // Cells are 1/24 of the texture wide, and after 105 frames the offset is expected at cell
        // 11 of the top row.
        Assert.Equal(new Vector2(11f / 24, 0), sprite.renderer.material.mainTextureOffset);
        Assert.Equal(new Vector2(1f / 24, 1), sprite.renderer.material.mainTextureScale);
    }
}
