/*
 * Tests XMLLoad's tiered table access, Wrapper's save and restore, and Doll's texture compositing
 * against the shipped "uiInit" table. The constructor resets the engine and loads the table into
 * XMLLoad.xmlHashtable, keeping it as t; xUnit builds a new instance for each test, so each test
 * starts from a freshly read table. The tier getters and setters take alternating tag and index
 * arguments, walking from the root "xml" list down through nested XMLNodeList and XMLNode levels.
 * The Doll tests build the doll scene with Levels.MakeDoll and then read pixels back from the
 * materials of tagged parts.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Stateless accessor; every call is handed the table to work on.
    /// </summary>
    readonly XMLLoad x = new XMLLoad();
    readonly Hashtable t;

    public DataTests()
    {
        // The reset comes first so every static, xmlHashtable included, is back to its initial
        // value before the table is read into it.
        Engine.Reset();
        t = Engine.LoadTable();
    }

    [Fact]
    public void WrapperCapturesAndRestoresTheCharacter()
    {
        Doll.tofuPoints = 42;
        // Wrapper takes its snapshot when constructed; outfits holds one underscore-joined string
        // per outfit node, as the expected values show.
        Wrapper saved = new Wrapper();
        Assert.Equal(new[] { "short-sleeved tshirt_blue_white_true_1", "long shorts_green_white_true_1" }, saved.outfits);
        // Changes the skin colour, renames outfit 0, recolours outfit 1, and below appends a copy
        // of node 0, so three outfit nodes exist before restore.
        x.SetTier4Value(t, "xml", 0, "char", 0, "setup", 0, "skinColor", 0, "red");
        x.SetTier4Name(t, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "tshirt");
        x.SetTier5Value(t, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0, "pink");
        // Each tag maps to an XMLNodeList and each index picks an XMLNode, so this walks
        // xml[0].char[0].setup[0].outfit.
        XMLNodeList outfits = (XMLNodeList)((XMLNode)((XMLNodeList)((XMLNode)((XMLNodeList)((XMLNode)((XMLNodeList)t["xml"])[0])["char"])[0])["setup"])[0])["outfit"];
        outfits.Add(outfits[0]);
        Doll.tofuPoints = 0;
        // restore must rebuild from the snapshot: two outfit nodes again, the original names and
        // colours, and tofuPoints back to 42.
        saved.restore();
        Assert.Equal(2, x.GetTier4IDCount(t, "xml", 0, "char", 0, "setup", 0, "outfit"));
        Assert.Equal("peach", Engine.Setup("skinColor"));
        Assert.Equal("short-sleeved tshirt", x.GetNameFromTier4(t, "xml", 0, "char", 0, "setup", 0, "outfit", 0));
        Assert.Equal("green", x.GetValueFromTier5(t, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0));
        Assert.Equal(42, Doll.tofuPoints);
    }

    [Fact]
    public void XmlLoadReadsTheShippedTable()
    {
        // The shipped quickselect has 7 categories; GetTier4ID turns the name "grains" into its
        // index for the reads below.
        Assert.Equal(7, x.GetTier4IDCount(t, "xml", 0, "ui", 0, "quickselect", 0, "category"));
        int grains = x.GetTier4ID(t, "xml", 0, "ui", 0, "quickselect", 0, "category", "grains");
        Assert.Equal("5", x.GetValueFromTier6(t, "xml", 0, "ui", 0, "quickselect", 0, "category", grains, "attributes", 0, "foodgroupservings", 0));
        Assert.Equal("grains_oatmeal_pf", x.GetValueFromTier6(t, "xml", 0, "ui", 0, "quickselect", 0, "category", grains, "item", 0, "prefabname", 0));
        Assert.Equal(3, x.GetTier3IDCount(t, "xml", 0, "char", 0, "action"));
        Assert.Equal("rest", x.GetNameFromTier3(t, "xml", 0, "char", 0, "action", 0));
        // The chest piece is found by name, and its first style is marked opaque.
        int chest = x.GetTier3ID(t, "xml", 0, "char", 0, "piece", "chest");
        Assert.Equal("true", x.GetValueFromTier5(t, "xml", 0, "char", 0, "piece", chest, "style", 0, "isOpaque", 0));
    }

    [Fact]
    public void SetTwoElementValuesLoadsTheNamedResources()
    {
        // Loads the resource named by each texturename and prefabname and stores the loaded
        // objects under property7 and property6.
        x.SetTwoElementValues(t, "texturename", "property7", "prefabname", "property6");
        int beverages = x.GetTier4ID(t, "xml", 0, "ui", 0, "quickselect", 0, "category", "beverages");
        Texture2D picture = x.GetValueFromTier6(t, "xml", 0, "ui", 0, "quickselect", 0, "category", beverages, "item", 0, "property7", 0) as Texture2D;
        GameObject prefab = x.GetValueFromTier6(t, "xml", 0, "ui", 0, "quickselect", 0, "category", beverages, "item", 0, "property6", 0) as GameObject;
        Assert.Equal("beverages_water_tx", picture.name);
        Assert.Equal("beverages_water_pf", prefab.name);
        // The loaded prefab carries the DragObject component that the eating drags depend on.
        Assert.NotNull(prefab.GetComponent<DragObject>());

        // Under a table whose top tag holds several nodes, every one of them is searched.
        XMLNode quickselect = (XMLNode)((XMLNodeList)((XMLNode)((XMLNodeList)((XMLNode)((XMLNodeList)Engine.LoadTable()["xml"])[0])["ui"])[0])["quickselect"])[0];
        // Starting from the quickselect node, the same item is reached as tier 3, with category,
        // item and property steps only.
        x.SetTwoElementValues(quickselect, "texturename", "property7", "prefabname", "property6");
        // ?. makes a missing texture fail the comparison with null instead of throwing.
        Assert.Equal("beverages_water_tx", (x.GetValueFromTier3(quickselect, "category", beverages, "item", 0, "property7", 0) as Texture2D)?.name);
    }

    [Theory]
    [InlineData("front")]
    [InlineData("rightSide")]
    [InlineData("back")]
    public void DollIsBuiltFromTheShippedData(string perspective)
    {
        // MakeDoll creates the tagged body-part objects that CompositeBody and AnimateFace write
        // textures into.
        Levels.MakeDoll();
        Doll.perspective = perspective;
        Doll d = new Doll();
        d.CompositeBody();
        if (perspective != "back")
            for (int frame = 0; frame <= 120; frame++) d.AnimateFace(frame);
        // Stored passes the swatch colour through an 8-bit texture, so it compares exactly with
        // colours read back by GetPixel.
        Color skin = Engine.Stored(new Utilities().GetSwatchColor(t, "peach"));
        Texture2D head = GameObject.FindWithTag("head").renderer.materials[0].mainTexture as Texture2D;
        Assert.Equal(256, head.width);
        Assert.NotNull(GameObject.FindWithTag("torso").renderer.material.mainTexture);
        if (perspective == "back") return;
        // The head's centre pixel must be the peach skin.
        Assert.Equal(skin, head.GetPixel(128, 128));
        foreach (string part in new[] { "pelvis", "hairBack", "armUpperLeft", "handRight", "legUpperRight", "footLeft" })
            Assert.NotNull(GameObject.FindWithTag(part).renderer.material.mainTexture);
        // Head material slots 1..6 each receive a texture of their own.
        for (int slot = 1; slot < 7; slot++) Assert.NotNull(GameObject.FindWithTag("head").renderer.materials[slot].mainTexture);
        // The lower limbs, left hand and right foot are uncovered in the default outfit, so their
        // pixel at (10, 10) is skin.
        foreach (string part in new[] { "armLowerLeft", "handLeft", "legLowerRight", "footRight" })
            Assert.Equal(skin, ((Texture2D)GameObject.FindWithTag(part).renderer.material.mainTexture).GetPixel(10, 10));
        // Slot 1 of the torso carries the shirt, which is blue by default.
        Assert.Equal(Engine.Stored(new Utilities().GetSwatchColor(t, "blue")), ((Texture2D)GameObject.FindWithTag("torso").renderer.materials[1].mainTexture).GetPixel(10, 10));
    }

    [Fact]
    public void DollComposesTheWholeFaceAndTheHair()
    {
        Levels.MakeDoll();
        Doll.perspective = "front";
        Doll d = new Doll();
        // Builds the whole face for frame 0 as one 256-wide texture on the head.
        d.AnimateFace2(0);
        Texture2D face = GameObject.FindWithTag("head").renderer.material.mainTexture as Texture2D;
        Assert.Equal(256, face.width);
        d.AnimateHair();
        // Hair texture goes to head slot 6, in the default brown.
        Assert.Equal(Engine.Stored(new Utilities().GetSwatchColor(t, "brown")), ((Texture2D)GameObject.FindWithTag("head").renderer.materials[6].mainTexture).GetPixel(5, 5));

        Color skin = Color.red;
        // The 36 CompositeHead arguments in order; Head casts each slot back to its parameter
        // type.
        object[] args = { "style0000", "rest", 0, "0001", skin, "style0000", "rest", 0, "0001", "style0000", "rest", 0, "0001", Color.cyan, Color.white, true,
            "style0000", "rest", 0, "0001", Color.cyan, Color.white, true, "style0000", "rest", 0, "0001", "style0000", "rest", 0, "0001", "style0000", "rest", 0, "0001", Color.green };
        // Art is clear around the head; where the mouth is clear too, "over" has no alpha to divide by.
        Texture2D sheet = (Texture2D)Resources.Load("Character/style0000_front_head_rest_color1_sprite.0001");
        // Clears the whole mouth sheet, so the compositing runs with no alpha to divide by
        // anywhere on it.
        sheet.SetPixels(Engine.Filled(sheet.width, sheet.height, Color.clear).GetPixels());
        Texture2D front = Head(d, "front", args);
        // The composite must contain no NaN alpha, and its centre pixel takes the final colour
        // argument, green.
        Assert.DoesNotContain(front.GetPixels(), p => float.IsNaN(p.a));
        Assert.Equal(Color.green, front.GetPixel(128, 128));
        Assert.NotNull(Head(d, "rightSide", args));
        // The side view gives a head texture, while the back view gives null.
        Assert.Null(Head(d, "back", args));
    }

    /// <summary>
    /// A slot holding the wrong type throws InvalidCastException here, before CompositeHead runs.
    /// </summary>
    static Texture2D Head(Doll d, string perspective, object[] a) => d.CompositeHead(perspective, (string)a[0], (string)a[1], (int)a[2], (string)a[3], (Color)a[4],
        (string)a[5], (string)a[6], (int)a[7], (string)a[8], (string)a[9], (string)a[10], (int)a[11], (string)a[12], (Color)a[13], (Color)a[14], (bool)a[15],
        (string)a[16], (string)a[17], (int)a[18], (string)a[19], (Color)a[20], (Color)a[21], (bool)a[22], (string)a[23], (string)a[24], (int)a[25], (string)a[26],
        (string)a[27], (string)a[28], (int)a[29], (string)a[30], (string)a[31], (string)a[32], (int)a[33], (string)a[34], (Color)a[35]);

    [Fact]
    public void BodyPartLayersFromTheTopDownToTheFirstOpaquePiece()
    {
        Doll.perspective = "front";
        Doll d = new Doll();
        OutfitPiece skin = new OutfitPiece("handLeft", "style0000", true, false, true, false, Color.red, Color.black, true, 0);
        OutfitPiece glove = new OutfitPiece("handLeft", "style0000", true, false, true, false, Color.cyan, Color.black, true, 2);
        OutfitPiece lines = new OutfitPiece("handLeft", "style0000", false, true, false, false, Color.green, Color.black, true, 1);
        // An empty array gives -1. The expected 2 is glove's position: the last piece ties with
        // glove on the final argument, and the earlier piece is returned.
        Assert.Equal(-1, d.TopmostOutfitPiece(new UnityScript.Lang.Array()));
        Assert.Equal(2, d.TopmostOutfitPiece(new UnityScript.Lang.Array(skin, lines, glove, new OutfitPiece("handLeft", "style0000", true, false, true, false, Color.red, Color.black, true, 2))));
        // With only skin and lines, the pixel at (3, 3) is the red skin; once glove is added, it
        // covers the skin with cyan.
        Assert.Equal(Color.red, d.SetBodyPart(new UnityScript.Lang.Array(skin, lines)).GetPixel(3, 3));
        Assert.Equal(Color.cyan, d.SetBodyPart(new UnityScript.Lang.Array(skin, lines, glove)).GetPixel(3, 3));
        Doll.perspective = "rightSide";
        OutfitPiece shoe = new OutfitPiece("shoeRight", "style0001", true, true, false, true, Color.red, Color.green, true, 1);
        // The side-view shoe's precomposite shows its second colour, green, at (60, 30).
        Assert.Equal(Color.green, shoe.Precomposite(0).GetPixel(60, 30));
    }
}
