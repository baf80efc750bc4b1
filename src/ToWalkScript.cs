/*
 * Shows the walk splash screen and, over a few hundred frames, builds the character's walking feet
 * and steps the face animation before loading the "walk" scene once the player has tapped. Start
 * stores the current scene name under the "Level" preference and sets the background. OnGUI's
 * full-screen button latches buttonPushed. Update runs one stage per frame keyed on iteration:
 * body compositing, foot cels, two face animation ranges, then the end of preloading. Results are
 * shared through Doll's static fields because Doll and Utilities are recreated every frame.
 */
using System;
using UnityEngine;

/************************
Summary
*************************

Loads the walk game

*/

[System.Serializable]
public class ToWalkScript : MonoBehaviour
{
    public Doll d;
    public Utilities u;
    public GameObject bgImage;
    public int iteration;
    public bool preloaded;
    public bool buttonPushed;
    public GameObject popup;
    
    public ToWalkScript()
    {
        this.iteration = 1;
    }

    public virtual void Start()
    {
        PlayerPrefs.SetString("Level", Application.loadedLevelName);
        this.bgImage = GameObject.Find("Background Image");
        this.bgImage.guiTexture.texture = Resources.Load("art_walk_splash_tx") as Texture2D;
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            this.buttonPushed = true;
    }

    public virtual void Update()
    {
        d = new Doll();
        u = new Utilities();
        // Set every frame so all stages build right-side views.
        Doll.perspective = "rightSide";
        if (!this.preloaded)
        {
            if (this.iteration == 1)
            {
                this.d.CompositeBody();
                Resources.UnloadUnusedAssets();
            }
            else if (this.iteration == 2)
            {
                var x = new XMLLoad();
                var c = new Composite();
                // Skin is color1, outfit 0 color1 is color2 and outfit 1 color1 is color3, all
                // resolved by swatch name through GetSwatchColor.
                Color color1 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);
                Color color2 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
                Color color3 = this.u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);
                int w = 128;
                int h = 64;
                // Each foot cel joins three tinted 128 by 64 sprites: the shoe color1 layer
                // (color3) and shoe color2 layer (color2) are combined first, then that result is
                // combined with the skin foot layer (color1); the layering follows OverOperator's
                // argument order.
                Doll.tempCelHashtable["walk_footLeft0"] = c.OverOperator(c.OverOperator(c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_shoeLeft_jog_color1_sprite.0001") as Texture2D, w, h, 0), color3), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_shoeLeft_jog_color2_sprite.0001") as Texture2D, w, h, 0), color2)), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_footLeft_jog_color1_sprite.0001") as Texture2D, w, h, 0), color1));
                Doll.tempCelHashtable["walk_footRight0"] = c.OverOperator(c.OverOperator(c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_shoeRight_jog_color1_sprite.0001") as Texture2D, w, h, 0), color3), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_shoeRight_jog_color2_sprite.0001") as Texture2D, w, h, 0), color2)), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_footRight_jog_color1_sprite.0001") as Texture2D, w, h, 0), color1));
                Resources.UnloadUnusedAssets();
            }
            else if (this.iteration <= (5 * 24 + 3))
            {
                // Frames 3 through 123 pass iteration - 3, so AnimateFace receives 0 through 120.
                this.d.AnimateFace(this.iteration - 3);
            }
            else if (this.iteration <= 243)
            {
                // Frames 124 through 243 use the pant action and pass iteration unchanged.
                Doll.action = "pant";
                Doll.nextAction = "pant";
                this.d.AnimateFace(this.iteration);
            }
            else
            {
                // Frame 244 restores rest and ends preloading; no stage runs after this.
                Doll.action = "rest";
                Doll.nextAction = "rest";
                this.preloaded = true;
            }
        }
        // A tap recorded at any earlier time loads the scene on the first frame that preloaded is
        // true.
        if (preloaded && this.buttonPushed)
        {
            Application.LoadLevel("walk");

        }
        this.iteration = this.iteration + 1;
    }
    public virtual void Main()
    {
    }
}
