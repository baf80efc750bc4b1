/*
 * Shows the bike splash image and spreads the character's preparation over successive frames, with
 * iteration as a frame counter that Update advances on every call. Frame 1 composites the body,
 * frame 2 builds bike foot and hand cels into Doll.tempCelHashtable, frame 3 drops hair cels, and
 * later frames drive face animation until preloaded is set. OnGUI only latches a tap, so a tap
 * made during preparation is remembered and the bike level loads on the first frame where
 * preloaded is also true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToBikeScript : MonoBehaviour {

	public Doll d;
	public Utilities u;

	public GameObject bgImage;
	/// <summary>
	/// Frame counter starting at 1; it keeps rising after preparation ends, and each branch in
	/// Update is chosen by its exact value.
	/// </summary>
	public int iteration = 1;

	public bool preloaded = false;
	public bool buttonPushed = false;
	public bool buttonDown = false;

	public GameObject popup;

	void Start () {
		// Stores this scene's name under the Level key, which ToDressingScript reads to decide its
		// background.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);

		bgImage = GameObject.Find("Background Image");
		bgImage.guiTexture.texture = Resources.Load("art_bike_splash_tx") as Texture2D;
	}

	void OnGUI () {
		// An empty-label button covering the whole screen turns any tap into buttonPushed, which
		// is never reset.
		if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), ""))
			buttonPushed = true;
	}

	void Update () {
		// New Doll and Utilities objects are made every frame; shared state is kept in Doll's
		// static fields such as perspective, action and the cel tables.
		d = new Doll();
		u = new Utilities();

		Doll.perspective = "rightSide";

		if (!preloaded) {
			if (iteration == 1) {
				d.CompositeBody ();
			} else if (iteration == 2) {
				XMLLoad xml = new XMLLoad ();
				Composite c = new Composite ();

				// Colours come from swatch names in the loaded XML: shoes use outfit entry 0 and
				// socks use outfit entry 1.
				Color skinColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier4 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);

				Color shoesColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
				Color socksColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);

				int w = 128;
				int h = 64;

				// Each foot joins three 128x64 frame-0 sprites: the shoe color1 sheet tinted with
				// the sock colour, the shoe color2 sheet tinted with the shoe colour, then that
				// pair joined with the skin-tinted foot sheet.
				Doll.tempCelHashtable ["bike_footLeft"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_bike" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_bike" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_bike" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));
				Doll.tempCelHashtable ["bike_footRight"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_bike" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_bike" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_bike" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));

				// Hands use a 64x64 frame and only a skin tint.
				Doll.tempCelHashtable ["bike_handLeft"] = c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_handLeft_bike" + "_color1_sprite.0001") as Texture2D, 64, 64, 0), skinColor);
				Doll.tempCelHashtable ["bike_handRight"] = c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_handRight_bike" + "_color1_sprite.0001") as Texture2D, 64, 64, 0), skinColor);

				Resources.UnloadUnusedAssets ();
			} else if (iteration == 3) { //clear out hair from previous action
				ArrayList keysToRemove = new ArrayList (); 

				// Keys are collected first and removed afterwards because removing from a
				// Hashtable while enumerating its Keys throws; with perspective rightSide this
				// matches any key containing rightSidehair.
				foreach (string k in Doll.celHashtable.Keys) {
					if (k.Contains (Doll.perspective + "hair"))
						keysToRemove.Add (k);
				}
				foreach(var key in keysToRemove)
					Doll.celHashtable.Remove(key);
			} else if (iteration <= 124) {
				// Frames 4 to 124 pass 0 to 120 to AnimateFace.
				d.AnimateFace (iteration - 4);
			} else if (iteration <= 244) {
				Doll.action = "pant";
				Doll.nextAction = "pant";
				// Frames 125 to 244 switch to pant and pass the raw frame number.
				d.AnimateFace (iteration);
			} else {
				Doll.action = "rest";
				Doll.nextAction = "rest";
				// First reached on frame 245; from then on no preparation step runs again.
				preloaded = true;
			}
		}

		if (preloaded && buttonPushed)
			Application.LoadLevel ("bike");

		iteration += 1;
	}
}
