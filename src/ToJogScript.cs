/*
 * Shows the jogging splash image and prepares the character over successive frames, using
 * iteration as a frame counter that Update advances on every call. Frame 1 composites the body,
 * and frame 2 builds four jog frames for each foot into Doll.tempCelHashtable under keys
 * jog_footLeft0 to 3 and jog_footRight0 to 3. Later frames animate the face, first at rest and
 * then panting, until preloaded is set. OnGUI latches a full-screen tap, and the jog level loads
 * on the first frame where both preloaded and buttonPushed are true, whichever came first.
 */
using UnityEngine;

[System.Serializable]
public class ToJogScript : MonoBehaviour {

	public Doll d;
	public Utilities u;

	public GameObject bgImage;
	/// <summary>
	/// Frame counter starting at 1; Update's branches are selected by its exact value, and it keeps
	/// rising after preparation ends.
	/// </summary>
	public int iteration = 1;

	/// <summary>
	/// Set once the rest branch is reached; from then on Update skips all preparation.
	/// </summary>
	public bool preloaded = false;
	public bool buttonPushed = false;

	public GameObject popup;

	void Start () {
		// Stores this scene's name under the Level key so that the next scene can tell where the
		// player came from.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		bgImage = GameObject.Find("Background Image");
		bgImage.guiTexture.texture = Resources.Load("art_jog_splash_tx") as Texture2D;
	}

	void OnGUI () {
		// The empty-label button spans the whole screen, so any tap sets buttonPushed; it is never
		// reset, so a tap during preparation is kept.
		if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), ""))
			buttonPushed = true;
	}
	
	void Update () {
		// New helper objects every frame; anything that must survive between frames is held in
		// Doll's static fields.
		d = new Doll();
		u = new Utilities();

		// Set every frame, so the resource names and cel work below always use rightSide.
		Doll.perspective = "rightSide";

		if (!preloaded) {
			if (iteration == 1) {
				d.CompositeBody ();
				// Called after compositing so assets that are no longer referenced can be
				// released.
				Resources.UnloadUnusedAssets();
			} else if (iteration == 2) {
				XMLLoad xml = new XMLLoad ();
				Composite c = new Composite ();

				// Skin colour comes from the setup's skinColor swatch name in the loaded XML.
				Color skinColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier4 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);

				// Shoes use outfit entry 0 and socks use outfit entry 1; each swatch name is
				// turned into a Color by GetSwatchColor.
				Color shoesColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
				Color socksColor = u.GetSwatchColor (XMLLoad.xmlHashtable, xml.GetValueFromTier5 (XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);

				// Every foot sprite is a 128x64 cell cut from its sheet.
				int w = 128;
				int h = 64;

				// Each cel tints three sprites taken from the same frame index (shoe color1 with
				// the sock colour, shoe color2 with the shoe colour, foot with skin), joins the
				// first two with OverOperator and then joins that with the foot. The last argument
				// of GetSpriteFromSheet is the frame: 0 here, then 1, 2 and 3 on the next lines.
				Doll.tempCelHashtable ["jog_footLeft0"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));
				Doll.tempCelHashtable ["jog_footLeft1"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 1), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color2_sprite.0001") as Texture2D, w, h, 1), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 1), skinColor));
				Doll.tempCelHashtable ["jog_footLeft2"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 2), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color2_sprite.0001") as Texture2D, w, h, 2), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 2), skinColor));
				Doll.tempCelHashtable ["jog_footLeft3"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 3), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeLeft_jog" + "_color2_sprite.0001") as Texture2D, w, h, 3), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footLeft_jog" + "_color1_sprite.0001") as Texture2D, w, h, 3), skinColor));


				// The right foot repeats the same four-frame build from the shoeRight and
				// footRight sheets.
				Doll.tempCelHashtable ["jog_footRight0"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 0), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color2_sprite.0001") as Texture2D, w, h, 0), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 0), skinColor));
				Doll.tempCelHashtable ["jog_footRight1"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 1), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color2_sprite.0001") as Texture2D, w, h, 1), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 1), skinColor));
				Doll.tempCelHashtable ["jog_footRight2"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 2), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color2_sprite.0001") as Texture2D, w, h, 2), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 2), skinColor));
				Doll.tempCelHashtable ["jog_footRight3"] = c.OverOperator (c.OverOperator (c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 3), socksColor), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_shoeRight_jog" + "_color2_sprite.0001") as Texture2D, w, h, 3), shoesColor)), c.SetColorTexture (c.GetSpriteFromSheet (Resources.Load ("Character/" + "style0000" + "_" + Doll.perspective + "_footRight_jog" + "_color1_sprite.0001") as Texture2D, w, h, 3), skinColor));

				// Releases assets that are no longer referenced after the 24 sprite loads above.
				Resources.UnloadUnusedAssets ();
			} else if (iteration <= 123) {
				// Frames 3 to 123 pass 0 to 120 to AnimateFace.
				d.AnimateFace (iteration - 3);
			} else if (iteration <= 243) {
				Doll.action = "pant";
				Doll.nextAction = "pant";
				// Frames 124 to 243 switch to pant and pass the raw frame number, 124 to 243.
				d.AnimateFace (iteration);
			} else {
				Doll.action = "rest";
				Doll.nextAction = "rest";
				// First reached on frame 244.
				preloaded = true;
			}
		}

		// Checked every frame, so the level loads on the first frame where both flags hold.
		if (preloaded && buttonPushed)
			Application.LoadLevel ("jog");

		iteration += 1;
	}
}
