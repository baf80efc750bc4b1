/*
 * Shows the swim splash screen and, over a few hundred frames, builds the character's swim
 * textures and steps the face animation before loading the "swim" scene once the player has
 * tapped. Start stores the current scene name under the "Level" preference and sets the background
 * texture. OnGUI covers the screen with a button that latches buttonPushed. Update runs one
 * preload stage per frame, chosen by iteration. Shared results go through Doll's static fields,
 * such as perspective, action and tempCelHashtable, because the Doll and Utilities instances are
 * recreated every frame. A tap made before preloading ends is kept and acted on as soon as
 * preloaded turns true.
 */
using System;
using UnityEngine;

/************************
Summary
*************************

Loads the swim game

*/

[System.Serializable]
public class ToSwimScript : MonoBehaviour
{
    public Doll d;
    public Utilities u;
    public GameObject bgImage;
    /// <summary>
    /// Frame counter that picks the preload stage; it rises by one at the end of every Update, also
    /// after preloading has finished.
    /// </summary>
    public int iteration;
    /// <summary>
    /// Set only in the final stage; until then no scene change can happen.
    /// </summary>
    public bool preloaded;
    /// <summary>
    /// Latched true by OnGUI and never reset here, so an early tap is remembered.
    /// </summary>
    public bool buttonPushed;
    public GameObject popup;

    public ToSwimScript()
    {
        // Starting at 1 makes the first Update run the CompositeBody stage.
        this.iteration = 1;
    }

    public virtual void Start()
    {
        PlayerPrefs.SetString("Level", Application.loadedLevelName);
        this.bgImage = GameObject.Find("Background Image");
        this.bgImage.guiTexture.texture = Resources.Load("art_swim_splash_tx") as Texture2D;
    }

    public virtual void OnGUI()
    {
        // The button spans the whole screen with an empty label, so a click or tap anywhere
        // counts.
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            this.buttonPushed = true;
    }

    public virtual void Update()
    {
        d = new Doll();
        u = new Utilities();
        // Set every frame before any stage runs, so compositing and face animation use the
        // right-side view.
        Doll.perspective = "rightSide";
        if (!this.preloaded)
        {
            if (this.iteration == 1)
            {
                this.d.CompositeBody();
                // Releases assets left unreferenced after compositing, before the heavier texture
                // stage on the next frame.
                Resources.UnloadUnusedAssets();
            }
            else if (this.iteration == 2)
            {
                var x = new XMLLoad();
                var c = new Composite();
                // Skin colour comes from the setup's skinColor swatch name; color2 and color3 come
                // from outfit 0 and outfit 1 color1, each turned into an RGB colour by
                // GetSwatchColor.
                Color color1 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);
                Color color2 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
                Color color3 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);
                string hairStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairStyle", 0) as string;
                // onePiece is true only for these four hairStyle values, and it picks which
                // swimwear layers are built below.
                bool onePiece = hairStyle == "style0000" || hairStyle == "style0002" || hairStyle == "style0003" || hairStyle == "style0004";
                int w = 256;
                int h = 256;
                //torso
                Doll.tempCelHashtable["swim_torso0"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_torso_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1) : c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_torso_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1);
                Doll.tempCelHashtable["swim_torso1"] = !onePiece ? Resources.Load("transparentPixel") as Texture : c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_chest_swim_color1_sprite.0001") as Texture2D, w, h, 0), color2);
                w = 128;
                h = 128;
                //pelvis
                Doll.tempCelHashtable["swim_pelvis"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0001_rightSide_seat_swim_color1_sprite.0001") as Texture2D, w, h, 0), color3) : c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_seat_swim_color1_sprite.0001") as Texture2D, w, h, 0), color2);
                w = 128;
                h = 256;
                //right upper leg
                Doll.tempCelHashtable["swim_legUpperRight0"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_legUpperRight_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1) : c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_legUpperRight_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1);
                // Layer 1 of each upper leg holds the two-piece pant piece in color3; a one-piece
                // stores a transparent pixel, so the key always exists.
                Doll.tempCelHashtable["swim_legUpperRight1"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0001_rightSide_pantUpperRight_swim_color1_sprite.0001") as Texture2D, w, h, 0), color3) : Resources.Load("transparentPixel") as Texture;
                //left upper leg
                Doll.tempCelHashtable["swim_legUpperLeft0"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_legUpperLeft_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1) : c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_legUpperLeft_swim_color1_sprite.0001") as Texture2D, w, h, 0), color1);
                Doll.tempCelHashtable["swim_legUpperLeft1"] = !onePiece ? c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0001_rightSide_pantUpperLeft_swim_color1_sprite.0001") as Texture2D, w, h, 0), color3) : Resources.Load("transparentPixel") as Texture;
                //right upper arm
                Doll.tempCelHashtable["swim_armUpperRight"]  = c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_armUpperRight_rest_color1_sprite.0001") as Texture2D, 128, 256, 0), color1);
                //left upper arm
                Doll.tempCelHashtable["swim_armUpperLeft"] = c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_armUpperLeft_rest_color1_sprite.0001") as Texture2D, 128, 256, 0), color1);
                Resources.UnloadUnusedAssets();
            }
            else if (this.iteration <= (5 * 24 + 3))
            {
                // Frames 3 through 123 (5 * 24 + 3) pass iteration - 3, so AnimateFace receives 0
                // through 120.
                this.d.AnimateFace(this.iteration - 3);
            }
            else if (this.iteration <= 243)
            {
                // Frames 124 through 243 switch to the pant action and pass iteration unchanged,
                // so AnimateFace receives 124 through 243.
                Doll.action = "pant";
                Doll.nextAction = "pant";
                this.d.AnimateFace(this.iteration);
            }
            else
            {
                // Frame 244 restores the rest action and ends preloading; later frames skip every
                // stage.
                Doll.action = "rest";
                Doll.nextAction = "rest";
                this.preloaded = true;
            }
        }
        // Checked after the stage, so the scene can load on the same frame that preloading ends if
        // a tap was already recorded.
        if (preloaded && this.buttonPushed)
        {
            Application.LoadLevel("swim");

        }
        this.iteration = this.iteration + 1;
    }
    public virtual void Main()
    {
    }
}
