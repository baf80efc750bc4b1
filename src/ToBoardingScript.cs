/*
 * Shows the skateboard splash image and prepares the character over successive frames, using
 * iteration as a frame counter that Update advances on every call. Frame 1 composites the body,
 * and frame 2 builds the two skateboard foot cels into Doll.tempCelHashtable. Later frames animate
 * the face, first at rest and then panting, until preloaded is set. A full-screen tap is latched
 * by OnGUI, so the boarding level loads on the first frame where both flags are true.
 */
using UnityEngine;

[System.Serializable]
public class ToBoardingScript : MonoBehaviour {

	public Doll d;
	public Utilities u;

	public GameObject bgImage;
	public int iteration = 1;

	public bool preloaded = false;
	public bool buttonPushed = false;

	public GameObject popup;

	void Start () {
		// Records this scene under the Level key for the next scene to read.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		bgImage = GameObject.Find("Background Image");
		bgImage.guiTexture.texture = Resources.Load("art_skateboard_splash_tx") as Texture2D;
	}

	void OnGUI () {
		// Any tap anywhere sets buttonPushed, which is never cleared, so an early tap still counts
		// once preloading finishes.
		if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), ""))
			buttonPushed = true;
	}
	
	void Update () {
		// Fresh helpers are built each frame; state carried between frames lives in Doll's static
		// fields.
		d = new Doll();
		u = new Utilities();

		Doll.perspective = "rightSide";

		if (!preloaded) {
			if (iteration == 1) {
				d.CompositeBody ();
			} else if (iteration == 2) {
				XMLLoad xml = new XMLLoad ();
				Composite c = new Composite ();

				Color skinColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier4 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);

				// Shoe colour is read from outfit entry 0 and sock colour from outfit entry 1.
				Color shoesColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
				Color socksColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);

				int w = 128;
				int h = 64;

				// Three 128x64 frame-0 sprites are tinted (shoe color1 with socks, shoe color2
				// with shoes, foot with skin), the first two joined by OverOperator and the result
				// joined with the foot.
				Doll.tempCelHashtable ["boarding_footLeft0"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_skateboard" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_skateboard" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_skateboard" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));
				Doll.tempCelHashtable ["boarding_footRight0"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_skateboard" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_skateboard" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_skateboard" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));

				Resources.UnloadUnusedAssets ();
			} else if (iteration <= 122) {
				// Frames 3 to 122 pass 1 to 120 to AnimateFace.
				d.AnimateFace (iteration - 2);
			} else if (iteration <= 243) {
				Doll.action = "pant";
				Doll.nextAction = "pant";
				// Frames 123 to 243 pant and pass the raw frame number.
				d.AnimateFace (iteration);
			} else {
				Doll.action = "rest";
				Doll.nextAction = "rest";
				// First reached on frame 244.
				preloaded = true;
			}
		}

		if (preloaded && buttonPushed)
			Application.LoadLevel ("boarding");

		iteration += 1;
	}
}
