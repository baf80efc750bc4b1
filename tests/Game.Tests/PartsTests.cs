/*
 * Unit-tests helper classes directly, without loading a scene: text wrapping and repeat
 * suppression in Television and Sentiment, texture tinting, layering and sprite-sheet editing in
 * Composite, path, scaling and lookup helpers in Utilities, and XMLLoad navigation of a table
 * parsed from the Xml constant. Screen size, the main camera and the static message fields are set
 * inside each test.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// xUnit creates a new instance for every Fact, so Engine.Reset runs before each test.
    /// </summary>
    public PartsTests() => Engine.Reset();

    [Fact]
    public void TelevisionWrapsAtTwentyCharactersAndSkipsRepeats()
    {
        Television tv = new Television();
        // "eat your greens and" is 19 characters; adding " beans" would pass 20, so the break
        // falls there.
        Assert.Equal("eat your greens and\nbeans every day", tv.FormatString("eat your greens and beans every day"));
        // message, oldMessage and messageChanged are static, so setting oldMessage here makes the
        // next identical post count as a repeat.
        Television.oldMessage = "same";
        tv.NewMessage("same");
        Assert.False(Television.messageChanged);
        tv.NewMessage(new[] { "apple", "pear" }, 1);
        Assert.True(Television.messageChanged);
        // The array overload picks one entry, so only membership is asserted.
        Assert.Contains(Television.message, new[] { "apple", "pear" });
    }

    [Fact]
    public void SentimentWrapsByScreenHeight()
    {
        Sentiment s = new Sentiment();
        string text = "one two three four five six seven eight nine ten";
        // At the default screen size the first line is 27 characters. At 1191×335 no line is
        // longer than 13 characters.
        Assert.Equal("one two three four five six\nseven eight nine ten", s.FormatString(text));
        Player.SetScreenSize(1191, 335);
        Assert.Equal("one two three\nfour five six\nseven eight\nnine ten", s.FormatString(text));
        s.NewMessage(new[] { "hello" });
        Assert.Equal("hello", Sentiment.message);
        Sentiment.oldMessage = "again";
        s.NewMessage("again");
        Assert.False(Sentiment.messageChanged);
    }

    [Fact]
    public void CompositeTintsAndLayers()
    {
        Composite c = new Composite();
        Texture2D white = Engine.Filled(2, 2, Color.white);
        Assert.Equal(new Color(0.2f, 0.6f, 1, 1), c.SetColorTexture(white, new Color(0.2f, 0.6f, 1, 1)).GetPixel(1, 1));

        Texture2D top = Engine.Filled(2, 2, Color.red), bottom = Engine.Filled(4, 4, Color.green);
        // The 2×2 top lands with its lower-left pixel at (1,2) of the 4×4 bottom. Pixels outside
        // it keep the bottom's green.
        Texture2D over = c.OverOperator(top, bottom, new Vector2(1, 2));
        Assert.Equal(4, over.width);
        Assert.Equal(4, over.height);
        Assert.Equal(Color.red, over.GetPixel(1, 2));
        Assert.Equal(Color.green, over.GetPixel(0, 0));
        // An offset of 3 plus a width of 2 reaches 5, so the result grows past the 4-wide bottom.
        Assert.Equal(5, c.OverOperator(top, bottom, new Vector2(3, 0)).width);

        Texture2D lines = Engine.Filled(2, 2, Color.clear);
        Assert.Equal(Color.red, c.CompositeTwoTextures(lines, white, Color.red).GetPixel(0, 0));
        Texture2D half = Engine.Filled(2, 2, new Color(1, 1, 1, 0.5f));
        // The final flag picks which of the two colours shows through: true gives the first, false
        // the second.
        Assert.Equal(Color.green, c.CompositeThreeTextures(lines, white, half, Color.green, Color.red, true).GetPixel(0, 0));
        Assert.Equal(Color.red, c.CompositeThreeTextures(lines, white, half, Color.green, Color.red, false).GetPixel(0, 0));
    }

    [Fact]
    public void CompositeCutsPlacesAndResizesSprites()
    {
        Composite c = new Composite();
        Texture2D sheet = Engine.Filled(4, 4, Color.clear);
        sheet.SetPixel(2, 3, Color.red);
        // On a 4×4 sheet with 2×2 cells, cell 1 covers x 2–3 and y 2–3, so sheet pixel (2,3) is
        // local (0,1). Cell 2 does not contain it.
        Assert.Equal(Color.red, c.GetSpriteFromSheet(sheet, 2, 2, 1).GetPixel(0, 1));
        Assert.Equal(Color.clear, c.GetSpriteFromSheet(sheet, 2, 2, 2).GetPixel(0, 1));

        // Placing into cell 2 writes green at (0,0) and keeps the red pixel already in cell 1.
        Texture2D placed = c.SetSpriteOnSheet(sheet, 2, 2, 2, Engine.Filled(2, 2, Color.green), 4);
        Assert.Equal(Color.green, placed.GetPixel(0, 0));
        Assert.Equal(Color.red, placed.GetPixel(2, 3));
        Assert.Equal(6, c.SetSpriteOnSheet(sheet, 2, 2, 2, Engine.Filled(2, 2, Color.green), 8).width);
        // Index 4 lies beyond the 4×4 sheet, so the sheet grows to 6 high. Cell 1's content stays
        // readable at the same index.
        Texture2D grown = c.SetSpriteOnSheet(sheet, 2, 2, 4, Engine.Filled(2, 2, Color.green), 4);
        Assert.Equal(6, grown.height);
        Assert.Equal(Color.green, c.GetSpriteFromSheet(grown, 2, 2, 4).GetPixel(0, 0));
        Assert.Equal(Color.red, c.GetSpriteFromSheet(grown, 2, 2, 1).GetPixel(0, 1));

        Texture2D small = Engine.Filled(2, 2, Color.red);
        Texture2D big = c.ResizeTexture(small, 6, 4, 1);
        // The red 2×2 ends up covering x 3, y 1 of the 6×4 canvas, while x 1 stays clear.
        Assert.Equal(Color.red, big.GetPixel(3, 1));
        Assert.Equal(Color.clear, big.GetPixel(1, 1));
        Assert.Same(small, c.ResizeTexture(small, 2, 2));
        // Resizing to the same size returns the same instance, and shrinking returns null.
        Assert.Null(c.ResizeTexture(big, 2, 2));
    }

    [Fact]
    public void UtilitiesHelpers()
    {
        Utilities u = new Utilities();
        // Names containing "_pf" are counted; "b.png" is not.
        Assert.Equal(2, u.GetResourcesCount(new[] { "a_pf.prefab", "b.png", "c_pf.prefab" }, "_pf"));
        // The OS name picks the path separator, so both forms strip down to the file name.
        Assert.Equal("apple.png", u.ParseOperatingSystemPath("Linux", "Assets/Resources/apple.png"));
        Assert.Equal("apple.png", u.ParseOperatingSystemPath("Windows", "Assets\\Resources\\apple.png"));
        // The extension is cut at the first dot, dropping ".sheet.png" as a whole.
        Assert.Equal("apple", u.StripExtension("apple.sheet.png"));
        Player.SetScreenSize(2382, 335);
        // At 2382×335, 100 maps to 200 horizontally but to 50 vertically.
        Assert.Equal(200, u.OffsetCoordinateByScaledWidth(100));
        Assert.Equal(50, u.OffsetCoordinateByScaledHeight(100));
        // From (2,2,5) with 1, 2, 2 the spawn point is (1,4,3): x less 1, y plus 2, z less 2.
        Assert.Equal(new Vector3(1, 4, 3), u.GetSpawnPoint(new Vector3(2, 2, 5), 1, 2, 2));
        Assert.Equal(new Vector3(1, 2, 4), u.GetObjectCenterFromUpperRight(new Vector3(2, 2, 5), 2, 2));
        // Entries are strings, and the index of the first largest ("7" at index 1) is returned. An
        // empty array gives -1.
        Assert.Equal(1, u.ArrayMax(new UnityScript.Lang.Array(new object[] { "3", "7", "7" })));
        Assert.Equal(-1, u.ArrayMax(new UnityScript.Lang.Array()));
    }

    [Fact]
    public void UtilitiesMapsGuiPointsToTheWorld()
    {
        // The MainCamera tag is what lets Camera.main find this camera.
        GameObject camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        Utilities u = new Utilities();
        Player.SetScreenSize(2382, 1340);
        Vector3 centre = u.ConvertGUIPointToWorldPoint(new Vector3(595.5f, 335, 4));
        // A depth of 4 below a camera at height 10 gives y 6.
        Assert.Equal(new Vector3(0, 6, 0), centre);
        Vector3 corner = u.GetMaxScreenCoordinates();
        // x is the aspect ratio 2382/1340 times 5, with −5 and 5 on the other axes.
        Assert.Equal(new Vector3(2382f / 1340 * 5, -5, 5), corner);
    }

    /// <summary>
    /// Holds two swatches and one category with two items. Pear has no children, which exercises
    /// the empty-value path.
    /// </summary>
    const string Xml = @"<xml><ui><colorpicker>
        <swatch name='red'><red>1</red><green>0</green><blue>0</blue></swatch>
        <swatch name='teal'><red>0</red><green>0.5</green><blue>0.5</blue></swatch>
      </colorpicker>
      <quickselect><category name='fruits'><item name='apple'><color1>red</color1><color2>teal</color2><primary>true</primary>
        <uvtilex>4</uvtilex><uvtiley>2</uvtiley><posx>10</posx><posy>20</posy></item>
        <item name='pear'/></category></quickselect></ui></xml>";

    [Fact]
    public void XmlLoadReadsAndWritesTheTable()
    {
        XMLLoad x = new XMLLoad();
        Hashtable t = new XMLParser().Parse(Xml);
        Assert.Equal("fruits", x.GetNameFromTier4(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0));
        Assert.Equal("pear", x.GetNameFromTier5(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 1));
        Assert.Equal(1, x.GetTier4ID(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", "teal"));
        // A name that is not found gives -1 rather than throwing.
        Assert.Equal(-1, x.GetTier4ID(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", "plum"));
        Assert.Equal(1, x.GetTier5ID(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", "pear"));
        Assert.Equal(2, x.GetTier5IDCount(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item"));
        Assert.Equal(1, x.GetTier1IDCount(t, "xml"));
        Assert.Equal("0.5", x.GetValueFromTier5(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", 1, "green", 0));
        // Reading a value from an item with no child elements gives an empty string.
        Assert.Equal("", x.GetValueFromTier5(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 1));

        x.SetTier5Value(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", 1, "green", 0, "0.25");
        // The rename and the new value are written into the same table, so the lookups below see
        // them.
        x.SetTier4Name(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", 1, "sea");
        Assert.Equal(1, x.GetTier4ID(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", "sea"));
        Assert.Equal("0.25", x.GetValueFromTier5(t, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", 1, "green", 0));
    }

    [Fact]
    public void UtilitiesReadsItemsAndSwatchesFromTheTable()
    {
        Utilities u = new Utilities();
        // The static table is set as well as passed in.
        XMLLoad.xmlHashtable = new XMLParser().Parse(Xml);
        Hashtable t = XMLLoad.xmlHashtable;
        Assert.Equal(new Color(0, 0.5f, 0.5f), u.GetSwatchColor(t, "teal"));
        UnityScript.Lang.Array colors = u.GetItemColor(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 0);
        // Item colours come back as strings in the order color1, color2, primary.
        Assert.Equal(new object[] { "red", "teal", "true" }, new object[] { colors[0], colors[1], colors[2] });
        Assert.Equal(new Vector2(4, 2), u.GetItemUVTile(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 0));
        Assert.Equal(new Vector2(10, 20), u.GetCategoryPosition(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 0, "pos", 0));
        // "pos" reads posx and posy; "size" has no matching elements here, so the result is
        // Vector2.zero.
        Assert.Equal(Vector2.zero, u.GetCategoryPosition(t, "xml", 0, "ui", 0, "quickselect", 0, "category", 0, "item", 0, "size", 0));
    }
}
