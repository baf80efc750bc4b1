/*
 * Shows the roller-skate splash image and prepares skate foot cels over successive frames, using
 * iteration as a frame counter that Update advances on every call. Frame 1 composites the body,
 * and frame 2 builds two skate foot cels from style0001 shoe sprites and the foot cels already in
 * Doll.celHashtable. Later frames animate the face until preloaded is set, and a full-screen tap
 * latched by OnGUI loads the skate level once preloading is done.
 */
using UnityEngine;

[System.Serializable]
public class ToSkateScript : MonoBehaviour {

	public Doll d;
	public Utilities u;

	public GameObject bgImage;
	public int iteration = 1;

	public bool preloaded = false;
	public bool buttonPushed = false;

	public GameObject popup;

	void Start () {
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		bgImage = GameObject.Find("Background Image");
		bgImage.guiTexture.texture = Resources.Load("art_rollerskate_splash_tx") as Texture2D;
	}

	void OnGUI () {
		// Any tap sets buttonPushed, which stays true until the level changes.
		if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), ""))
			buttonPushed = true;
	}
	
	void Update () {
		d = new Doll();
		u = new Utilities();

		// The sprite paths below are hard-coded to rightSide, but the cel lookups use this field,
		// so both agree only while it is rightSide.
		Doll.perspective = "rightSide";

		if (!preloaded) {
			if (iteration == 1) {
				d.CompositeBody ();
				Resources.UnloadUnusedAssets();
			} else if (iteration == 2) {
				XMLLoad xml = new XMLLoad ();
				Composite c = new Composite ();

				// Only shoe and sock colours are read here; the skin comes from the existing foot
				// cels rather than a tint.
				Color shoesColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
				Color socksColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);

				// Skate shoe sprites are square 128x128 cells, unlike the 128x64 cells used for
				// the other activities.
				int w = 128;
				int h = 128;

				// The shoe is composited from lines, colour1 and colour2 layers, then laid over
				// the existing right side footRight skin cel (layer 0) shifted by (0 - 128) / 2 =
				// -64 on y.
				Doll.tempCelHashtable ["skate_footLeft"] = c.OverOperator (c.CompositeThreeTextures(c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeRight_" + "rest" + "_lines_sprite.0001") as Texture2D, w, h, 0), c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeRight_" + "rest" + "_color1_sprite.0001") as Texture2D, w, h, 0), c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeRight_" + "rest" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor, socksColor, false), (c.OverOperator(Resources.Load("transparentPixel") as Texture2D, Doll.celHashtable[Doll.perspective + "_" + "footRight0"] as Texture2D, new Vector2(0, (0 - h) / 2))), Vector2.zero);
				// Mirrors the previous line: footRight is built from shoeLeft sprites over
				// footLeft0.
				Doll.tempCelHashtable ["skate_footRight"] = c.OverOperator (c.CompositeThreeTextures(c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeLeft_" + "rest" + "_lines_sprite.0001") as Texture2D, w, h, 0), c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeLeft_" + "rest" + "_color1_sprite.0001") as Texture2D, w, h, 0), c.GetSpriteFromSheet (Resources.Load ("Character/style0001_rightSide_shoeLeft_" + "rest" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor, socksColor, false), (c.OverOperator(Resources.Load("transparentPixel") as Texture2D, Doll.celHashtable[Doll.perspective + "_" + "footLeft0"] as Texture2D, new Vector2(0, (0 - h) / 2))), Vector2.zero);

				Resources.UnloadUnusedAssets ();
			} else if (iteration <= 123) {
				// Frames 3 to 123 pass 0 to 120 to AnimateFace.
				d.AnimateFace (iteration - 3);
			} else if (iteration <= 243) {
				Doll.action = "pant";
				Doll.nextAction = "pant";
				// Frames 124 to 243 pant and pass the raw frame number.
				d.AnimateFace (iteration);
			} else {
				Doll.action = "rest";
				Doll.nextAction = "rest";
				// First reached on frame 244; preparation stops from here on.
				preloaded = true;
			}
		}

		if (preloaded && buttonPushed)
			Application.LoadLevel ("skate");

		iteration += 1;
	}
}
