/*
 * Drives a paper-doll character whose look comes from the parsed XML table in
 * XMLLoad.xmlHashtable. A per-frame state machine picks the current action's cel, and each cel's
 * head, mouth, eye, eyebrow and hair sprites are cut from sheets under Resources/Character,
 * colored with swatch colors and placed on materials of the objects tagged head, hairBack, torso
 * and the limb tags. Built textures are cached in the static celHashtable under string keys made
 * from perspective, part names, styles, cels and colors, so each combination is built once and
 * then reused. AnimateFace fills seven head materials one feature at a time, while AnimateFace2
 * flattens the whole face into one texture through AddHeadhCelHash and CompositeHead.
 * CompositeBody dresses the body from the outfit entries by stacking OutfitPiece layers per body
 * slot. The static perspective and the XML table must be set before any of these run, and
 * AnimateHair reads celHashtable only after another method has created it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Doll {
	/// <summary>
	/// Every static field is shared by all Doll instances; only celID, oldCelID and the c, u and x
	/// helpers belong to one instance.
	/// </summary>
	public static float appetite;
	public static int energy;
	public static float thirst;
	/// <summary>
	/// Added to the incoming frame number so that each action counts from local frame 0. It is set
	/// to minus the frame on the first call after an action change; an action that starts at frame
	/// 120 gets -120, and frame 125 then becomes 5 before the modulo.
	/// </summary>
	public static int frameOffset=0;
	public static object mood;
	/// <summary>
	/// action is the action now playing. nextAction is the requested one and takes over only at the
	/// start of action's cycle. lastAction holds the most recent cycleable action so that a
	/// non-cycleable one can fall back to it. All three start as rest, which is looked up by name
	/// in the XML action list.
	/// </summary>
	public static string action = "rest";
	public static string nextAction = "rest";
	public static string lastAction = "rest";
	/// <summary>
	/// Starts true so that the very first AnimateFace or AnimateFace2 call sets frameOffset; each
	/// later action switch sets it true again.
	/// </summary>
	public static bool actionChanged = true;
	public static int tofuPoints;
	public static int currentTofuPoints;
	/// <summary>
	/// Texture cache shared by every instance and every animate method. It is created lazily by
	/// AnimateFace, AnimateFace2 and CompositeBody. Nothing in this class removes entries, so a
	/// key, once filled, keeps returning the same texture.
	/// </summary>
	public static Hashtable celHashtable;
	public static Hashtable tempCelHashtable = new Hashtable();
	/// <summary>
	/// Index in the XML cel list of the cel chosen for the current frame; -1 until the first pick.
	/// </summary>
	public int celID=-1;
	/// <summary>
	/// Cel last drawn by the face methods. They redo texture work only when celID differs from it,
	/// and the starting -1 makes the first pick always draw.
	/// </summary>
	public int oldCelID=-1;
	// These next properties are used to fill vitals for other UI.cs state
	public static int vital1 = 0;
	public static int vital2 = 0;
	public static int vital3 = 0;
	public static int vital4 = 0;
	public static int vital5 = 0;
	public static int vital6 = 0;
	public static int vital7 = 0;
	public static int vital8 = 0;
	public static int vital9 = 0;

	/// <summary>
	/// Filled in the constructor from each quickselect category's foodgroupservings. 1 to 7 follow
	/// fruits, veggies, grains, proteins, dairy, beverages and sometimesFoods in that order, 8 is
	/// derived from 3, and 9 keeps its initializer.
	/// </summary>
	public static int vital1MaxLength;
	public static int vital2MaxLength;
	public static int vital3MaxLength;
	public static int vital4MaxLength;
	public static int vital5MaxLength;
	public static int vital6MaxLength;
	public static int vital7MaxLength;
	public static int vital8MaxLength;
	public static int vital9MaxLength = 12; // water
	
	// Create nonstatic objects to communicate with
	public Composite c;
	/// <summary>
	/// Each constructor call makes fresh helper objects, but the textures they build go into the
	/// static cache and outlive any one Doll.
	/// </summary>
	public Utilities u;
	public XMLLoad x;

	// Find special file for perspective variable ... this defines how the character will look in this level.
	public static string perspective;
    /// <summary>
    /// Creates the helpers and, when the XML table is loaded, reads each food category's serving
    /// count into the vital max lengths. With no table the max lengths keep whatever static values
    /// they already hold, which start at 0 except vital9MaxLength. A missing category or a
    /// non-numeric value makes int.Parse throw out of the constructor.
    /// </summary>
    public Doll()
    {
		c = new Composite ();
		u = new Utilities ();
		x = new XMLLoad ();

		// fill vital max lengths for UI vitals containers
		if (XMLLoad.xmlHashtable != null)
		{
			// GetTier4ID resolves the category's index by its name, and the same i then selects
			// that category when its foodgroupservings attribute is read at tier 6. This two-step
			// read repeats for each category below.
			int i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "fruits");
			vital1MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "veggies");
			vital2MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "grains");
			vital3MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "proteins");
			vital4MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "dairy");
			vital5MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "beverages");
			vital6MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			i = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "sometimesFoods");
			vital7MaxLength = int.Parse(
				x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", i, "attributes", 0, "foodgroupservings", 0) 
				as string);

			// Derived instead of read: half the grains count, rounded up. Float division keeps the
			// half, so 7 grains gives 3.5 and then 4, while 6 gives 3.
			vital8MaxLength = Mathf.CeilToInt(vital3MaxLength / 2f);
			// water does not change
		}
	}
    /// <summary>
    /// Builds one flattened face texture from sprite sheets. Each feature's lines sheet, plus its
    /// color sheets where it has them, is cut at the given cel: head and hair with 256, 256
    /// arguments and the other features with 128, 128. Sheet names are
    /// Character/&lt;style&gt;_&lt;perspective&gt;_&lt;part&gt;_, then the action for head, mouth
    /// and hair, then lines_sprite, color1_sprite or color2_sprite and the sheet suffix. Only front
    /// and rightSide produce a texture; any other perspective returns null after the intermediates
    /// are destroyed.
    /// </summary>
    public virtual Texture2D CompositeHead(
		string perspective,
		string headShapeStyle,
		string headAction,
		int headCel,
		string headSpriteSheet,
		Color headColor,
		string mouthStyle,
		string mouthAction,
		int mouthCel,
		string mouthSpriteSheet,
		string leftEyeStyle,
		string leftEyeAction,
		int leftEyeCel,
		string leftEyeSpriteSheet,
		Color leftEyeColor1,
		Color leftEyeColor2,
		bool leftEyePrimaryColor,
		string rightEyeStyle,
		string rightEyeAction,
		int rightEyeCel,
		string rightEyeSpriteSheet,
		Color rightEyeColor1,
		Color rightEyeColor2,
		bool rightEyePrimaryColor,
		string leftEyebrowStyle,
		string leftEyebrowAction,
		int leftEyebrowCel,
		string leftEyebrowSpriteSheet,
		string rightEyebrowStyle,
		string rightEyebrowAction,
		int rightEyebrowCel,
		string rightEyebrowSpriteSheet,
		string hairStyle,
		string hairAction,
		int hairCel,
		string hairSpriteSheet,
		Color hairColor
		) {
		// The head combines its outline and one color layer with headColor.
		string headPath = "Character/" + headShapeStyle + "_" + perspective + "_head_" + headAction + "_";
		Texture2D CompHead = c.CompositeTwoTextures(
			c.GetSpriteFromSheet(Resources.Load(headPath + "lines_sprite." + headSpriteSheet) as Texture2D, 256, 256, headCel),
			c.GetSpriteFromSheet(Resources.Load(headPath + "color1_sprite." + headSpriteSheet) as Texture2D, 256, 256, headCel),
			headColor
		);
		string mouthPath = "Character/" + mouthStyle + "_" + perspective + "_mouth_" + mouthAction + "_";
		// The mouth, like both eyebrows below, uses only its lines sheet, with no color layer.
		Texture2D CompMouth = c.GetSpriteFromSheet(Resources.Load(mouthPath + "lines_sprite." + mouthSpriteSheet) as Texture2D, 128, 128, mouthCel);
		string leftEyePath = "Character/" + leftEyeStyle + "_" + perspective + "_eyeLeft_";
		// Eyes are built from three layers and take both colors plus the primary flag, which all
		// go straight to CompositeThreeTextures. Their paths carry no action part.
		Texture2D CompLeftEye = c.CompositeThreeTextures(
			c.GetSpriteFromSheet(Resources.Load(leftEyePath + "lines_sprite." + leftEyeSpriteSheet) as Texture2D, 128, 128, leftEyeCel),
			c.GetSpriteFromSheet(Resources.Load(leftEyePath + "color1_sprite." + leftEyeSpriteSheet) as Texture2D, 128, 128, leftEyeCel),
			c.GetSpriteFromSheet(Resources.Load(leftEyePath + "color2_sprite." + leftEyeSpriteSheet) as Texture2D, 128, 128, leftEyeCel),
			leftEyeColor1,
			leftEyeColor2,
			leftEyePrimaryColor
		);
		string rightEyePath = "Character/" + rightEyeStyle + "_" + perspective + "_eyeRight_";
		Texture2D CompRightEye = c.CompositeThreeTextures(
			c.GetSpriteFromSheet(Resources.Load(rightEyePath + "lines_sprite." + rightEyeSpriteSheet) as Texture2D, 128, 128, rightEyeCel),
			c.GetSpriteFromSheet(Resources.Load(rightEyePath + "color1_sprite." + rightEyeSpriteSheet) as Texture2D, 128, 128, rightEyeCel),
			c.GetSpriteFromSheet(Resources.Load(rightEyePath + "color2_sprite." + rightEyeSpriteSheet) as Texture2D, 128, 128, rightEyeCel),
			rightEyeColor1,
			rightEyeColor2,
			rightEyePrimaryColor
		);
		string leftEyebrowPath = "Character/" + leftEyebrowStyle + "_" + perspective + "_eyebrowLeft_";
		Texture2D CompLeftEyeBrow = c.GetSpriteFromSheet(Resources.Load(leftEyebrowPath + "lines_sprite." + leftEyebrowSpriteSheet) as Texture2D, 128, 128, leftEyebrowCel);
		string rightEyebrowPath = "Character/" + rightEyebrowStyle + "_" + perspective + "_eyebrowRight_";
		Texture2D CompRightEyeBrow = c.GetSpriteFromSheet(Resources.Load(rightEyebrowPath + "lines_sprite." + rightEyebrowSpriteSheet) as Texture2D, 128, 128, rightEyebrowCel);
		// Hair is cut at the same 256, 256 arguments as the head and combined with hairColor.
		string hairPath = "Character/" + hairStyle + "_" + perspective + "_hair_" + hairAction + "_";
		Texture2D CompHair = c.CompositeTwoTextures(
			c.GetSpriteFromSheet(Resources.Load(hairPath + "lines_sprite." + hairSpriteSheet) as Texture2D, 256, 256, hairCel),
			c.GetSpriteFromSheet(Resources.Load(hairPath + "color1_sprite." + hairSpriteSheet) as Texture2D, 256, 256, hairCel),
			hairColor
		);
		// if the player is riding a bike, he wears a hat!

		if(PlayerPrefs.GetString("Level").Contains("bike"))
		{
			// The hat's colors come from the color1 values of outfit entries 0 and 1, and outfit
			// 1's color is passed first. The hat sheets are fixed to style0000, rightSide, rest
			// and cel 0, whatever the perspective or hair style. The level name stored in
			// PlayerPrefs decides whether this block runs.
			Color hatColor1 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
			Color hatColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);
			// The hat-plus-hair result replaces CompHair, so it enters the final nesting and the
			// Destroy list as the hair layer.
			CompHair = c.OverOperator(
				c.CompositeThreeTextures(
				c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_lines_sprite.0001") as Texture2D, 256, 256, 0),
				c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color1_sprite.0001") as Texture2D, 256, 256, 0),
				c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color2_sprite.0001") as Texture2D, 256, 256, 0),
				hatColor2,
				hatColor1,
				true
				),
				CompHair
			);
		}
		// The layers are nested with the head innermost and the hair outermost. Mouth, left eye,
		// right eye, left eyebrow, right eyebrow and hair each go in as the first argument, with
		// the previous result as the second. Every step passes a Vector2 offset except the hair
		// step.
		Texture2D Final;
		// The front branch passes (64, 64) at every step. The rightSide branch passes (96, 64)
		// except at the left-eyebrow step, which passes (128, 64).
		if(perspective == "front")
		Final = c.OverOperator(
		                       CompHair,
			c.OverOperator(
				CompRightEyeBrow,
				c.OverOperator(
					CompLeftEyeBrow,
					c.OverOperator(
						CompRightEye,
						c.OverOperator(
							CompLeftEye,
							c.OverOperator(
								CompMouth,
								CompHead,
								new Vector2(64, 64)
							),
							new Vector2(64, 64)
						),
						new Vector2(64, 64)
					),
					new Vector2(64, 64)
				),
				new Vector2(64, 64)
			)
		);
		else if(perspective == "rightSide")
			Final = c.OverOperator(
				CompHair,
				c.OverOperator(
					CompRightEyeBrow,
					c.OverOperator(
						CompLeftEyeBrow,
						c.OverOperator(
							CompRightEye,
							c.OverOperator(
								CompLeftEye,
								c.OverOperator(
									CompMouth,
									CompHead,
									new Vector2(96, 64)
								),
								new Vector2(96, 64)
							),
							new Vector2(96, 64)
						),
						new Vector2(128, 64)
					),
					new Vector2(96, 64)
				)
			);
		else
			Final = null;

		// Once Final exists the seven intermediates are released; Unity's Object.Destroy takes
		// effect at the end of the frame. Final itself is returned to the caller, and
		// AddHeadhCelHash keeps it in the cache.
		Object.Destroy(CompHair);
		Object.Destroy(CompRightEyeBrow);
		Object.Destroy(CompLeftEyeBrow);
		Object.Destroy(CompRightEye);
		Object.Destroy(CompLeftEye);
		Object.Destroy(CompMouth);
		Object.Destroy(CompHead);

		return Final;
	}
	/// <summary>
	/// Shows the hair of the first cel in the current action's cycleCels list. The action name
	/// resolves to its action index, that index to the comma list, and the first entry to a cel
	/// index; cycleCels "a,b,c" leads to cel a. The result is written to the celID field, so it
	/// also changes what the face methods compare with oldCelID.
	/// </summary>
	public virtual void AnimateHair()
	{
		// Split(',')[0] takes the text before the first comma, so a one-entry list works as well.
		celID = x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "cel", (x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "action", 
		                                                                                x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "action", action), "cycleCels", 0) as string).Split(',')[0]);
		AnimateHair(celID);
	}
	/// <summary>
	/// Puts the hair for the given cel on material slot 6 of the head object, building and caching
	/// the texture on first use. Hair style and color come from setup; hair action, cel and sheet
	/// come from the cel entry. Unlike the face methods, it neither creates celHashtable nor checks
	/// oldCelID, so the table must already exist and the lookup runs on every call.
	/// </summary>
	public virtual void AnimateHair(int celID) {
		// Fetch stuff from XML
		string hairStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairStyle",
			0
		) as string;
		string hairColor = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairColor",
			0
		) as string;
		// A swatch name from setup becomes a Color, whose ToString text then enters the cache key.
		Color hairColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, hairColor);
		
		string hairAction = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"cel",
			celID,
			"hairAction",
			0
		) as string;
		// int.Parse throws if the cel entry has no numeric hairCel.
		int hairCel = int.Parse(
			x.GetValueFromTier4(
				XMLLoad.xmlHashtable,
				"xml",
				0,
				"char",
				0,
				"cel",
				celID,
				"hairCel",
				0
			) as string
		);
		string hairSpriteSheet = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"cel",
			celID,
			"hairSpriteSheet",
			0
		) as string;
		// The key joins perspective, the word hair, style, action, cel number, sheet and the
		// color's text with no separator. AnimateFace builds exactly this key for its hair, so the
		// two methods share entries.
		if(celHashtable.ContainsKey(perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2))
		{
			try
			{
				// Index 6 is the hair slot; AnimateFace fills slots 0 to 5. A missing head object
				// or a renderer with fewer than seven materials throws here, and the catch
				// swallows it, leaving the texture cached but not shown.
				GameObject.FindWithTag("head").renderer.materials[6].mainTexture = celHashtable[perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2] as Texture;
			}
			catch(System.Exception ex)
			{
			}
		}
		else
		{
			string hairPath = "Character/" + hairStyle + "_" + perspective + "_hair_" + hairAction + "_";
			// The sheets load with the fixed .0001 suffix; hairSpriteSheet takes part in the key
			// but not in the path.
			celHashtable[perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2] = c.CompositeTwoTextures(
				c.GetSpriteFromSheet(Resources.Load(hairPath + "lines_sprite.0001") as Texture2D, 256, 256, hairCel),
				c.GetSpriteFromSheet(Resources.Load(hairPath + "color1_sprite.0001") as Texture2D, 256, 256, hairCel),
				hairColor2
			);
			if(PlayerPrefs.GetString("Level").Contains("bike"))
			{
				Color hatColor1 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
				Color hatColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);
				// In bike levels the fresh entry is overwritten with the hat laid over the plain
				// hair. Later cache hits therefore return hair that already has the hat on.
				celHashtable[perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2] = c.OverOperator(
					c.CompositeThreeTextures(
					c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_lines_sprite.0001") as Texture2D, 256, 256, 0),
					c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color1_sprite.0001") as Texture2D, 256, 256, 0),
					c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color2_sprite.0001") as Texture2D, 256, 256, 0),
					hatColor2,
					hatColor1,
					true
					),
					celHashtable[perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2] as Texture2D
					);
			}
			try
			{
				GameObject.FindWithTag("head").renderer.materials[6].mainTexture = celHashtable[perspective+"hair"+hairStyle+hairAction+hairCel+hairSpriteSheet+hairColor2] as Texture;
			}
			catch(System.Exception ex)
			{
			}
		}
	}
	/// <summary>
	/// Advances the face by one frame number. It finds which cel of the current action the frame
	/// falls in and handles a pending action change at the start of a cycle. When the cel has
	/// changed, it puts head, mouth, eyes, eyebrows and hair on head materials 0 to 6. frame is
	/// expected to grow by one per call, and the method keeps its own offset so that each action
	/// starts at local frame 0. Setup values are reread from the XML on every call, while textures
	/// come from celHashtable whenever the key is present.
	/// </summary>
	public virtual void AnimateFace(int frame) {
		// hashtable for cached stuff
		if(celHashtable == null)
			celHashtable = new Hashtable();
		
		// This local Utilities shadows the field u for the rest of the method.
		Utilities u = new Utilities();
		
		// Index of the current action in the XML action list; every action attribute below,
		// including cycleCels, duration, cycleLength and cycleable, is read through it.
		int actionID = x.GetTier3ID(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			action
		);

		// Fetch stuff from XML
		string headShapeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"headShapeStyle",
			0
		) as string;
		string skinColor = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"skinColor",
			0
		) as string;
		// Swatch names become Colors, and these Colors are part of the cache keys. A changed
		// swatch therefore builds new entries instead of reusing old ones.
		Color skinColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, skinColor);
		string mouthStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"mouthStyle",
			0
		) as string;
		string leftEyeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeStyle",
			0
		) as string;
		string leftEyeColor1 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeColor1",
			0
		) as string;
		Color leftEyeColor = u.GetSwatchColor(XMLLoad.xmlHashtable, leftEyeColor1);
		string leftEyeColor2 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeColor2",
			0
		) as string;
		Color leftEyeColorK = u.GetSwatchColor(XMLLoad.xmlHashtable, leftEyeColor2);
		// bool.Parse accepts only True or False text, ignoring case and surrounding whitespace;
		// anything else, or a missing value, throws.
		bool leftEyePrimaryColor = bool.Parse(
			x.GetValueFromTier4(
				XMLLoad.xmlHashtable,
				"xml",
				0,
				"char",
				0,
				"setup",
				0,
				"leftEyePrimaryColor",
				0
			) as string
		);
		string rightEyeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeStyle",
			0
		) as string;
		string rightEyeColor1 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeColor1",
			0
		) as string;
		Color rightEyeColor = u.GetSwatchColor(XMLLoad.xmlHashtable, rightEyeColor1);
		string rightEyeColor2 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeColor2",
			0
		) as string;
		Color rightEyeColorK = u.GetSwatchColor(XMLLoad.xmlHashtable, rightEyeColor2);
		bool rightEyePrimaryColor = bool.Parse(
			x.GetValueFromTier4(
				XMLLoad.xmlHashtable,
				"xml",
				0,
				"char",
				0,
				"setup",
				0,
				"rightEyePrimaryColor",
				0
			) as string
		);
		string leftEyebrowStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyebrowStyle",
			0
		) as string;
		string rightEyebrowStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyebrowStyle",
			0
		) as string;
		string hairStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairStyle",
			0
		) as string;
		string hairColor = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairColor",
			0
		) as string;
		Color hairColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, hairColor);
		
		// Fetch stuff for current action
		string actionCels = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"cycleCels",
			0
		) as string;
		// cycleCels and duration are parallel comma lists: entry i of duration is the number of
		// frames that cel i lasts.
		string[] cel = actionCels.Split(',');
		string actionDurations = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"duration",
			0
		) as string;
		string[] duration = actionDurations.Split(',');

		// calculate total cycle length and the cycleLength of each cel change based upon variable durations
		int[] cycleLength = new int[duration.Length];
		int cycle = 0;
		// cycleLength from the XML sets how many list entries are used. It must not exceed the
		// number of duration or cycleCels entries, or the loops below index past the arrays; extra
		// entries beyond it are ignored.
		int actionCycleLength = int.Parse(x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"cycleLength",
			0
		) as string);
		// Builds running totals. Durations 3,2,5 give cycleLength [3, 5, 10] and cycle 10.
		for(int i=0; i < actionCycleLength; i++)
		{
			cycle += int.Parse(duration[i]);

			if(i==0)
				cycleLength[i] =  int.Parse(duration[i]);
			else
				cycleLength[i] = cycleLength[i-1] + int.Parse(duration[i]);
		}


		// On the first call after an action change, the offset is chosen so that this frame
		// becomes local frame 0. The flag is then cleared until the next switch.
		if(actionChanged)
		{
			frameOffset = 0-frame;
			actionChanged = false;
		}
		// The local frame wraps at the cycle total. With cycle 10 and offset -120, frame 133 gives
		// 13 % 10 = 3. A cycle total of 0 makes this integer modulo throw.
		frame = (frame + frameOffset) % cycle;
						
		// see which cel you are in with this frame count
		for(int i=0; i < actionCycleLength; i++)
		if(frame <= cycleLength[i]) 
		{
			// The first running total at or above the local frame picks the cel. With totals [3,
			// 5, 10], frames 0 to 3 pick cel 0, frames 4 and 5 pick cel 1, and frames 6 to 9 pick
			// cel 2. The cel name is then resolved to its index in the XML cel list.
			celID = x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "cel", cel[i]);
			break;
		}
				   // An action switch happens only while the local frame is inside the first cel's
				   // window, so a requested nextAction waits for the current cycle to wrap. A
				   // switching call draws nothing: celID still names a cel of the old action, and
				   // the else branch is skipped. Because actionChanged is set, the next call
				   // restarts the frame count for the new action.
				   if(
			frame <= cycleLength[0] 
			&& nextAction != action
			)
		{
				// if this last action was cycleable, then save it for later cycling OUT of this action
			if(
				bool.Parse(x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"action",
					actionID,
					"cycleable",
					0
				) as string)
			) lastAction = action;
			
			// wait until the end of the cycle, then change actions
			action = nextAction;
			actionChanged = true;
		}
		else
		{
			/* 
			if the action is NOT cycleable and the current cel is not in the first cel, then you are in the neighborhood to entering another action, so cancel it
			but you can only cancel the action if it is not cycleable, and the action is the same as the desired next action. this prevents using a cycleable action
			for the cancellation of a non-cycleable action. Another check could be added here for action types.
			*/
			if(
				!bool.Parse(x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"action",
					actionID,
					"cycleable",
					0
				)  as string)
				&& celID != x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "cel", cel[0])
				&& action == nextAction
			)
			{
				// if NOT cycleable, and at least into the action a little ways, then go to the last action to return back into cycleable action
				// otherwise, go to next action if it is not in else mode (and the current cel is in the first cel)
				nextAction = lastAction;
			}
			// only play next cel if it is not the same as the last one
			if(celID != oldCelID)
			{
				// The cel is recorded before any texture work. A texture assignment that fails and
				// is swallowed below is therefore not retried until the cel changes again.
				oldCelID = celID;

				// Each feature's action, cel number and sheet name come from the chosen cel's XML
				// entry. int.Parse throws if a cel number is missing or not numeric.
				string headAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"headAction",
					0
				) as string;
				int headCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"headCel",
						0
					) as string
				);
				string headSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"headSpriteSheet",
					0
				) as string;
				
				
				string mouthAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"mouthAction",
					0
				) as string;
				int mouthCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"mouthCel",
						0
					) as string
				);
				string mouthSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"mouthSpriteSheet",
					0
				) as string;
				
				
				string leftEyeAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyeAction",
					0
				) as string;
				int leftEyeCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"leftEyeCel",
						0
					) as string
				);
				string leftEyeSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyeSpriteSheet",
					0
				) as string;
				
				
				string rightEyeAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyeAction",
					0
				) as string;
				int rightEyeCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"rightEyeCel",
						0
					) as string
				);
				string rightEyeSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyeSpriteSheet",
					0
				) as string;
				
				
				string leftEyebrowAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyebrowAction",
					0
				) as string;
				int leftEyebrowCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"leftEyebrowCel",
						0
					) as string
				);
				string leftEyebrowSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyebrowSpriteSheet",
					0
				) as string;
				
				
				string rightEyebrowAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyebrowAction",
					0
				) as string;
				int rightEyebrowCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"rightEyebrowCel",
						0
					) as string
				);
				string rightEyebrowSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyebrowSpriteSheet",
					0
				) as string;


				string hairAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"hairAction",
					0
				) as string;
				int hairCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"hairCel",
						0
					) as string
				);
				string hairSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"hairSpriteSheet",
					0
				) as string;


				// Both offsets stay 0 for front. rightSide sets 32 and 64, which are passed to
				// ResizeTexture together with 256, 256 when the 128-sized feature sprites are
				// placed.
				int mouthOffset = 0;
				int headOffset = 0;
				if(perspective == "rightSide")
				{
					mouthOffset = 32;
					headOffset = 64;
				}


				// Head entries are keyed by perspective, the word head, style, action, cel, sheet
				// and skin color text. A hit is assigned directly; a miss builds, stores and then
				// assigns. Material 0 is the head slot, and mouth through hair use slots 1 to 6 in
				// the order below.
				if(celHashtable.ContainsKey(
					perspective+"head"+
                    headShapeStyle+
                    headAction+
                    headCel+
                    headSpriteSheet+
                    skinColor2
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[0].mainTexture = celHashtable[
                        perspective + "head" +
		                        headShapeStyle+
		                        headAction+
		                        headCel+
		                        headSpriteSheet+
		                        skinColor2
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string headPath = "Character/" + headShapeStyle + "_" + perspective + "_head_" + headAction + "_";
					celHashtable[
                    perspective + "head" +
                        headShapeStyle+
                        headAction+
                        headCel+
                        headSpriteSheet+
                        skinColor2
					] = c.CompositeTwoTextures(
						c.GetSpriteFromSheet(Resources.Load(headPath + "lines_sprite.0001") as Texture2D, 256, 256, headCel),
						c.GetSpriteFromSheet(Resources.Load(headPath + "color1_sprite.0001") as Texture2D, 256, 256, headCel),
						skinColor2
					);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[0].mainTexture = celHashtable[
                        perspective + "head" +
		                        headShapeStyle+
		                        headAction+
		                        headCel+
		                        headSpriteSheet+
		                        skinColor2
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				// The mouth key has no color part because the mouth is built from its lines sheet
				// alone.
				if(celHashtable.ContainsKey(
					perspective+"mouth"+
                    mouthStyle+
                    mouthAction+
                    mouthCel+
                    mouthSpriteSheet
                ))
				{
					try
					{						
						GameObject.FindWithTag("head").renderer.materials[1].mainTexture = celHashtable[
							perspective + "mouth" +
		                            mouthStyle+
		                            mouthAction+
		                            mouthCel+
		                            mouthSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string mouthPath = "Character/" + mouthStyle + "_" + perspective + "_mouth_" + mouthAction + "_";
					// The mouth sprite is cut with 128, 128 and then passed to ResizeTexture with
					// 256, 256 and mouthOffset.
					celHashtable[
						perspective + "mouth" +
                            mouthStyle+
                            mouthAction+
                            mouthCel+
                            mouthSpriteSheet
					] = c.ResizeTexture(
						c.GetSpriteFromSheet(Resources.Load(mouthPath + "lines_sprite.0001") as Texture2D, 128, 128, mouthCel),
						256,
						256,
						mouthOffset
					);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[1].mainTexture = celHashtable[
						    perspective + "mouth" +
		                            mouthStyle+
		                            mouthAction+
		                            mouthCel+
		                            mouthSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				// Eye keys add both colors and the primary flag, so eyes that share a style but
				// differ in color are cached separately.
				if(celHashtable.ContainsKey(
					perspective+"leftEye"+
                    leftEyeStyle+
                    leftEyeAction+
                    leftEyeCel+
                    leftEyeSpriteSheet+
                    leftEyeColor+
                    leftEyeColorK+
                    leftEyePrimaryColor
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[2].mainTexture = celHashtable[
							perspective + "leftEye" +
		                            leftEyeStyle+
		                            leftEyeAction+
		                            leftEyeCel+
		                            leftEyeSpriteSheet+
		                            leftEyeColor+
		                            leftEyeColorK+
		                            leftEyePrimaryColor
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string leftEyePath = "Character/" + leftEyeStyle + "_" + perspective + "_eyeLeft_";
					// The three eye layers are combined first and only then resized, using
					// mouthOffset as the mouth does.
					celHashtable[
						perspective + "leftEye" +
                            leftEyeStyle+
                            leftEyeAction+
                            leftEyeCel+
                            leftEyeSpriteSheet+
                            leftEyeColor+
                            leftEyeColorK+
                            leftEyePrimaryColor
					] = c.ResizeTexture(
						c.CompositeThreeTextures(
						c.GetSpriteFromSheet(Resources.Load(leftEyePath + "lines_sprite.0001") as Texture2D, 128, 128, leftEyeCel),
						c.GetSpriteFromSheet(Resources.Load(leftEyePath + "color1_sprite.0001") as Texture2D, 128, 128, leftEyeCel),
						c.GetSpriteFromSheet(Resources.Load(leftEyePath + "color2_sprite.0001") as Texture2D, 128, 128, leftEyeCel),
						leftEyeColor,
						leftEyeColorK,
						leftEyePrimaryColor
					), 256, 256, mouthOffset);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[2].mainTexture = celHashtable[
							perspective + "leftEye" +
		                            leftEyeStyle+
		                            leftEyeAction+
		                            leftEyeCel+
		                            leftEyeSpriteSheet+
		                            leftEyeColor+
		                            leftEyeColorK+
		                            leftEyePrimaryColor
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				if(celHashtable.ContainsKey(
					perspective+"rightEye"+
                    rightEyeStyle+
                    rightEyeAction+
                    rightEyeCel+
                    rightEyeSpriteSheet+
                    rightEyeColor+
                    rightEyeColorK+
                    rightEyePrimaryColor
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[3].mainTexture = celHashtable[
							perspective + "rightEye" +
		                            rightEyeStyle+
		                            rightEyeAction+
		                            rightEyeCel+
		                            rightEyeSpriteSheet+
		                            rightEyeColor+
		                            rightEyeColorK+
		                            rightEyePrimaryColor
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string rightEyePath = "Character/" + rightEyeStyle + "_" + perspective + "_eyeRight_";
					celHashtable[
					perspective + "rightEye" +
                            rightEyeStyle+
                            rightEyeAction+
                            rightEyeCel+
                            rightEyeSpriteSheet+
                            rightEyeColor+
                            rightEyeColorK+
                            rightEyePrimaryColor
					] = c.ResizeTexture(
						c.CompositeThreeTextures(
						c.GetSpriteFromSheet(Resources.Load(rightEyePath + "lines_sprite.0001") as Texture2D, 128, 128, rightEyeCel),
						c.GetSpriteFromSheet(Resources.Load(rightEyePath + "color1_sprite.0001") as Texture2D, 128, 128, rightEyeCel),
						c.GetSpriteFromSheet(Resources.Load(rightEyePath + "color2_sprite.0001") as Texture2D, 128, 128, rightEyeCel),
						rightEyeColor,
						rightEyeColorK,
						rightEyePrimaryColor
					), 256, 256, mouthOffset);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[3].mainTexture = celHashtable[
							perspective + "rightEye" +
		                            rightEyeStyle+
		                            rightEyeAction+
		                            rightEyeCel+
		                            rightEyeSpriteSheet+
		                            rightEyeColor+
		                            rightEyeColorK+
		                            rightEyePrimaryColor
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				
				if(celHashtable.ContainsKey(
					perspective+"leftEyebrow"+
                    leftEyebrowStyle+
                    leftEyebrowAction+
                    leftEyebrowCel+
                    leftEyebrowSpriteSheet
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[4].mainTexture = celHashtable[
							perspective + "leftEyebrow" +
		                            leftEyebrowStyle+
		                            leftEyebrowAction+
		                            leftEyebrowCel+
		                            leftEyebrowSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string leftEyebrowPath = "Character/" + leftEyebrowStyle + "_" + perspective + "_eyebrowLeft_";
					// The left eyebrow is the only feature resized with headOffset; the right
					// eyebrow, mouth and eyes use mouthOffset.
					celHashtable[
                    perspective + "leftEyebrow" +
                        leftEyebrowStyle+
                        leftEyebrowAction+
                        leftEyebrowCel+
                        leftEyebrowSpriteSheet
					] = c.ResizeTexture(
						c.GetSpriteFromSheet(Resources.Load(leftEyebrowPath + "lines_sprite.0001") as Texture2D, 128, 128, leftEyebrowCel),
						256,
						256,
						headOffset);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[4].mainTexture = celHashtable[
						    perspective + "leftEyebrow" +
		                            leftEyebrowStyle+
		                            leftEyebrowAction+
		                            leftEyebrowCel+
		                            leftEyebrowSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				if(celHashtable.ContainsKey(
					perspective+"rightEyebrow"+
                    rightEyebrowStyle+
                    rightEyebrowAction+
                    rightEyebrowCel+
                    rightEyebrowSpriteSheet
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[5].mainTexture = celHashtable[
							perspective + "rightEyebrow" +
                            rightEyebrowStyle+
                            rightEyebrowAction+
                            rightEyebrowCel+
                            rightEyebrowSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string rightEyebrowPath = "Character/" + rightEyebrowStyle + "_" + perspective + "_eyebrowRight_";
					celHashtable[
					perspective + "rightEyebrow" +
                        rightEyebrowStyle+
                        rightEyebrowAction+
                        rightEyebrowCel+
                        rightEyebrowSpriteSheet
					] = c.ResizeTexture(
						c.GetSpriteFromSheet(Resources.Load(rightEyebrowPath + "lines_sprite.0001") as Texture2D, 128, 128, rightEyebrowCel),
						256,
						256,
						mouthOffset
					);
					try
					{
						GameObject.FindWithTag("head").renderer.materials[5].mainTexture = celHashtable[
							perspective + "rightEyebrow" +
		                            rightEyebrowStyle+
		                            rightEyebrowAction+
		                            rightEyebrowCel+
		                            rightEyebrowSpriteSheet
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				
				// Same key and same bike-hat step as AnimateHair, so either method can fill the
				// entry that the other one reads.
				if(celHashtable.ContainsKey(
					perspective+"hair"+
                    hairStyle+
                    hairAction+
                    hairCel+
                    hairSpriteSheet+
                    hairColor2
                ))
				{
					try
					{
						GameObject.FindWithTag("head").renderer.materials[6].mainTexture = celHashtable[
							perspective + "hair" +
		                            hairStyle+
		                            hairAction+
		                            hairCel+
		                            hairSpriteSheet+
		                            hairColor2
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					string hairPath = "Character/" + hairStyle + "_" + perspective + "_hair_" + hairAction + "_";
					celHashtable[
					perspective + "hair" +
                            hairStyle+
                            hairAction+
                            hairCel+
                            hairSpriteSheet+
                            hairColor2
					] = c.CompositeTwoTextures(
						c.GetSpriteFromSheet(Resources.Load(hairPath + "lines_sprite.0001") as Texture2D, 256, 256, hairCel),
						c.GetSpriteFromSheet(Resources.Load(hairPath + "color1_sprite.0001") as Texture2D, 256, 256, hairCel),
						hairColor2
					);
					// if the player is riding a bike, he wears a hat!
					
					if(PlayerPrefs.GetString("Level").Contains("bike"))
					{
						// As in CompositeHead, the hat colors come from outfit entries 0 and 1,
						// and outfit 1's color is passed first.
						Color hatColor1 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
						Color hatColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);
						celHashtable[
						perspective + "hair" +
                                hairStyle+
                                hairAction+
                                hairCel+
                                hairSpriteSheet+
                                hairColor2
						] = c.OverOperator(
							c.CompositeThreeTextures(
							c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_lines_sprite.0001") as Texture2D, 256, 256, 0),
							c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color1_sprite.0001") as Texture2D, 256, 256, 0),
							c.GetSpriteFromSheet(Resources.Load("Character/style0000_rightSide_hat_rest_color2_sprite.0001") as Texture2D, 256, 256, 0),
							hatColor2,
							hatColor1,
							true
							),
							celHashtable[
									perspective + "hair" +
		                            hairStyle+
		                            hairAction+
		                            hairCel+
		                            hairSpriteSheet+
		                            hairColor2
							] as Texture2D
						);
					}
					try
					{
						GameObject.FindWithTag("head").renderer.materials[6].mainTexture = celHashtable[
							perspective + "hair" +
		                            hairStyle+
		                            hairAction+
		                            hairCel+
		                            hairSpriteSheet+
		                            hairColor2
						] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs the same frame, cel and action-switch logic as AnimateFace, on the same static fields,
	/// but shows the whole face as one texture on the head object's main material. Because
	/// frameOffset, action and actionChanged are static, any mix of calls to the two face methods,
	/// from any Doll, advances one shared state. On a cache miss AddHeadhCelHash builds the face
	/// through CompositeHead.
	/// </summary>
	public virtual void AnimateFace2(int frame) {
		// hashtable for cached stuff
		if(celHashtable == null)
			celHashtable = new Hashtable();
		
		// As in AnimateFace, this local shadows the field u.
		Utilities u = new Utilities();
		
		// The current action's index drives the cel list, the durations and the cycleable flag
		// read below.
		int actionID = x.GetTier3ID(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			action
			);
		
		// Fetch stuff from XML
		string headShapeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"headShapeStyle",
			0
			) as string;
		string skinColor = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"skinColor",
			0
			) as string;
		Color skinColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, skinColor);
		string mouthStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"mouthStyle",
			0
			) as string;
		string leftEyeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeStyle",
			0
			) as string;
		string leftEyeColor1 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeColor1",
			0
			) as string;
		Color leftEyeColor = u.GetSwatchColor(XMLLoad.xmlHashtable, leftEyeColor1);
		string leftEyeColor2 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyeColor2",
			0
			) as string;
		Color leftEyeColorK = u.GetSwatchColor(XMLLoad.xmlHashtable, leftEyeColor2);
		bool leftEyePrimaryColor = bool.Parse(
			x.GetValueFromTier4(
				XMLLoad.xmlHashtable,
				"xml",
				0,
				"char",
				0,
				"setup",
				0,
				"leftEyePrimaryColor",
				0
				) as string
			);
		string rightEyeStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeStyle",
			0
			) as string;
		string rightEyeColor1 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeColor1",
			0
			) as string;
		Color rightEyeColor = u.GetSwatchColor(XMLLoad.xmlHashtable, rightEyeColor1);
		string rightEyeColor2 = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyeColor2",
			0
			) as string;
		Color rightEyeColorK = u.GetSwatchColor(XMLLoad.xmlHashtable, rightEyeColor2);
		bool rightEyePrimaryColor = bool.Parse(
			x.GetValueFromTier4(
				XMLLoad.xmlHashtable,
				"xml",
				0,
				"char",
				0,
				"setup",
				0,
				"rightEyePrimaryColor",
				0
				) as string
			);
		string leftEyebrowStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"leftEyebrowStyle",
			0
			) as string;
		string rightEyebrowStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"rightEyebrowStyle",
			0
			) as string;
		string hairStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairStyle",
			0
			) as string;
		string hairColor = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairColor",
			0
			) as string;
		Color hairColor2 = u.GetSwatchColor(XMLLoad.xmlHashtable, hairColor);
		
		// Fetch stuff for current action
		string actionCels = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"cycleCels",
			0
			) as string;
		// Parallel to the durations list, entry for entry, exactly as in AnimateFace.
		string[] cel = actionCels.Split(',');
		string actionDurations = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"duration",
			0
			) as string;
		string[] duration = actionDurations.Split(',');
		
		// calculate total cycle length and the cycleLength of each cel change based upon variable durations
		int[] cycleLength = new int[duration.Length];
		// The running totals and cycle are computed as in AnimateFace; durations 3,2,5 again give
		// [3, 5, 10] and 10.
		int cycle = 0;
		int actionCycleLength = int.Parse(x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"action",
			actionID,
			"cycleLength",
			0
			) as string);
		for(int i=0; i < actionCycleLength; i++)
		{
			cycle += int.Parse(duration[i]);
			
			if(i==0)
				cycleLength[i] =  int.Parse(duration[i]);
			else
				cycleLength[i] = cycleLength[i-1] + int.Parse(duration[i]);
		}
		
		
		if(actionChanged)
		{
			frameOffset = 0-frame;
			actionChanged = false;
		}
		// A zero cycle total throws here too; the offset came from the same shared actionChanged
		// handling as AnimateFace.
		frame = (frame + frameOffset) % cycle;
		
		// see which cel you are in with this frame count
		for(int i=0; i < actionCycleLength; i++)
		if(frame <= cycleLength[i]) 
		{
			celID = x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "cel", cel[i]);
			break;
		}
		// The switch rule matches AnimateFace: only inside the first cel's window, and with
		// nothing drawn on the switching call.
		if(
			frame <= cycleLength[0] 
			&& nextAction != action
			)
		{
			// if this last action was cycleable, then save it for later cycling OUT of this action
			if(
				bool.Parse(x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"action",
					actionID,
					"cycleable",
					0
					) as string)
				) lastAction = action;
			
			// wait until the end of the cycle, then change actions
			action = nextAction;
			actionChanged = true;
		}
		else
		{
			/* 
			if the action is NOT cycleable and the current cel is not in the first cel, then you are in the neighborhood to entering another action, so cancel it
			but you can only cancel the action if it is not cycleable, and the action is the same as the desired next action. this prevents using a cycleable action
			for the cancellation of a non-cycleable action. Another check could be added here for action types.
			*/
			if(
				!bool.Parse(x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"action",
					actionID,
					"cycleable",
					0
					)  as string)
				&& celID != x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "cel", cel[0])
				&& action == nextAction
				)
			{
				// if NOT cycleable, and at least into the action a little ways, then go to the last action to return back into cycleable action
				// otherwise, go to next action if it is not in else mode (and the current cel is in the first cel)
				nextAction = lastAction;
			}
			// only play next cel if it is not the same as the last one
			if(celID != oldCelID)
			{
				// Only a change of cel leads to the XML reads and the texture lookup below.
				oldCelID = celID;
				
				string headAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"headAction",
					0
					) as string;
				int headCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"headCel",
						0
						) as string
					);
				string headSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"headSpriteSheet",
					0
					) as string;
				
				
				string mouthAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"mouthAction",
					0
					) as string;
				int mouthCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"mouthCel",
						0
						) as string
					);
				string mouthSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"mouthSpriteSheet",
					0
					) as string;
				
				
				string leftEyeAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyeAction",
					0
					) as string;
				int leftEyeCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"leftEyeCel",
						0
						) as string
					);
				string leftEyeSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyeSpriteSheet",
					0
					) as string;
				
				
				string rightEyeAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyeAction",
					0
					) as string;
				int rightEyeCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"rightEyeCel",
						0
						) as string
					);
				string rightEyeSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyeSpriteSheet",
					0
					) as string;
				
				
				string leftEyebrowAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyebrowAction",
					0
					) as string;
				int leftEyebrowCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"leftEyebrowCel",
						0
						) as string
					);
				string leftEyebrowSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"leftEyebrowSpriteSheet",
					0
					) as string;
				
				
				string rightEyebrowAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyebrowAction",
					0
					) as string;
				int rightEyebrowCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"rightEyebrowCel",
						0
						) as string
					);
				string rightEyebrowSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"rightEyebrowSpriteSheet",
					0
					) as string;
				
				
				string hairAction = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"hairAction",
					0
					) as string;
				int hairCel = int.Parse(
					x.GetValueFromTier4(
						XMLLoad.xmlHashtable,
						"xml",
						0,
						"char",
						0,
						"cel",
						celID,
						"hairCel",
						0
						) as string
					);
				string hairSpriteSheet = x.GetValueFromTier4(
					XMLLoad.xmlHashtable,
					"xml",
					0,
					"char",
					0,
					"cel",
					celID,
					"hairSpriteSheet",
					0
					) as string;
				
				
				// This key lists all 37 values with no part labels, in exactly the order
				// AddHeadhCelHash joins them. If the two orders differed, every lookup would miss,
				// and the second build of the same face would make Hashtable.Add throw.
				if(celHashtable.ContainsKey(
					perspective+
						headShapeStyle+
						headAction+
						headCel+
						headSpriteSheet+
						skinColor2+
						mouthStyle+
						mouthAction+
						mouthCel+
						mouthSpriteSheet+
						leftEyeStyle+
						leftEyeAction+
						leftEyeCel+
						leftEyeSpriteSheet+
						leftEyeColor+
						leftEyeColorK+
						leftEyePrimaryColor+
						rightEyeStyle+
						rightEyeAction+
						rightEyeCel+
						rightEyeSpriteSheet+
						rightEyeColor+
						rightEyeColorK+
						rightEyePrimaryColor+
						leftEyebrowStyle+
						leftEyebrowAction+
						leftEyebrowCel+
						leftEyebrowSpriteSheet+
						rightEyebrowStyle+
						rightEyebrowAction+
						rightEyebrowCel+
						rightEyebrowSpriteSheet+
						hairStyle+
						hairAction+
						hairCel+
						hairSpriteSheet+
						hairColor2
						))
				{
					try
					{
						// renderer.material is the renderer's first material, unlike the numbered
						// slots that AnimateFace writes.
						GameObject.FindWithTag("head").renderer.material.mainTexture = celHashtable[
						                                                          perspective +
						                                                          headShapeStyle+
						                                                          headAction+
						                                                          headCel+
						                                                          headSpriteSheet+
						                                                          skinColor2+
						                                                          mouthStyle+
						                                                          mouthAction+
						                                                          mouthCel+
						                                                          mouthSpriteSheet+
						                                                          leftEyeStyle+
						                                                          leftEyeAction+
						                                                          leftEyeCel+
						                                                          leftEyeSpriteSheet+
						                                                          leftEyeColor+
						                                                          leftEyeColorK+
						                                                          leftEyePrimaryColor+
						                                                          rightEyeStyle+
						                                                          rightEyeAction+
						                                                          rightEyeCel+
						                                                          rightEyeSpriteSheet+
						                                                          rightEyeColor+
						                                                          rightEyeColorK+
						                                                          rightEyePrimaryColor+
						                                                          leftEyebrowStyle+
						                                                          leftEyebrowAction+
						                                                          leftEyebrowCel+
						                                                          leftEyebrowSpriteSheet+
						                                                          rightEyebrowStyle+
						                                                          rightEyebrowAction+
						                                                          rightEyebrowCel+
						                                                          rightEyebrowSpriteSheet+
						                                                          hairStyle+
						                                                          hairAction+
						                                                          hairCel+
						                                                          hairSpriteSheet+
						                                                          hairColor2
						                                                          ] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
				else
				{
					// Called only after the ContainsKey miss above, which keeps Hashtable.Add from
					// meeting a key that already exists.
					AddHeadhCelHash(perspective
					, headShapeStyle
					, headAction
					, headCel
					, headSpriteSheet
					, skinColor2
					, mouthStyle
					, mouthAction
					, mouthCel
					, mouthSpriteSheet
					, leftEyeStyle
					, leftEyeAction
					, leftEyeCel
					, leftEyeSpriteSheet
					, leftEyeColor
					, leftEyeColorK
					, leftEyePrimaryColor
					, rightEyeStyle
					, rightEyeAction
					, rightEyeCel
					, rightEyeSpriteSheet
					, rightEyeColor
					, rightEyeColorK
					, rightEyePrimaryColor
					, leftEyebrowStyle
					, leftEyebrowAction
					, leftEyebrowCel
					, leftEyebrowSpriteSheet
					, rightEyebrowStyle
					, rightEyebrowAction
					, rightEyebrowCel
					, rightEyebrowSpriteSheet
					, hairStyle
					, hairAction
					, hairCel
					, hairSpriteSheet
					, hairColor2
					);

					try
					{
						// Reads back the entry just added. If CompositeHead returned null for an
						// unsupported perspective, null is assigned.
						GameObject.FindWithTag("head").renderer.material.mainTexture = celHashtable[
						                                                          perspective +
						                                                          headShapeStyle+
						                                                          headAction+
						                                                          headCel+
						                                                          headSpriteSheet+
						                                                          skinColor2+
						                                                          mouthStyle+
						                                                          mouthAction+
						                                                          mouthCel+
						                                                          mouthSpriteSheet+
						                                                          leftEyeStyle+
						                                                          leftEyeAction+
						                                                          leftEyeCel+
						                                                          leftEyeSpriteSheet+
						                                                          leftEyeColor+
						                                                          leftEyeColorK+
						                                                          leftEyePrimaryColor+
						                                                          rightEyeStyle+
						                                                          rightEyeAction+
						                                                          rightEyeCel+
						                                                          rightEyeSpriteSheet+
						                                                          rightEyeColor+
						                                                          rightEyeColorK+
						                                                          rightEyePrimaryColor+
						                                                          leftEyebrowStyle+
						                                                          leftEyebrowAction+
						                                                          leftEyebrowCel+
						                                                          leftEyebrowSpriteSheet+
						                                                          rightEyebrowStyle+
						                                                          rightEyebrowAction+
						                                                          rightEyebrowCel+
						                                                          rightEyebrowSpriteSheet+
						                                                          hairStyle+
						                                                          hairAction+
						                                                          hairCel+
						                                                          hairSpriteSheet+
						                                                          hairColor2
						                                                          ] as Texture;
					}
					catch(System.Exception ex)
					{
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the face with CompositeHead and adds it under a key made by joining all 37 arguments
	/// in order, with each Color and bool entering as its ToString text. Hashtable.Add throws
	/// ArgumentException if the key is already present, so callers check for it first. A null
	/// result, for a perspective other than front or rightSide, is stored as well.
	/// </summary>
	public virtual void AddHeadhCelHash(string perspective, string headShapeStyle, string headAction, int headCel, string headSpriteSheet, Color headColor, string mouthStyle, string mouthAction, int mouthCel, string mouthSpriteSheet, string leftEyeStyle, string leftEyeAction, int leftEyeCel, string leftEyeSpriteSheet, Color leftEyeColor1, Color leftEyeColor2, bool leftEyePrimaryColor, string rightEyeStyle, string rightEyeAction, int rightEyeCel, string rightEyeSpriteSheet, Color rightEyeColor1, Color rightEyeColor2, bool rightEyePrimaryColor, string leftEyebrowStyle, string leftEyebrowAction, int leftEyebrowCel, string leftEyebrowSpriteSheet, string rightEyebrowStyle, string rightEyebrowAction, int rightEyebrowCel, string rightEyebrowSpriteSheet, string hairStyle, string hairAction, int hairCel, string hairSpriteSheet, Color hairColor)
	{
		celHashtable.Add(perspective
			               				+ headShapeStyle+
		              			headAction+
		              			headCel+
		              			headSpriteSheet+
		              			headColor+
			              		mouthStyle+
					            mouthAction+
					            mouthCel+
					            mouthSpriteSheet+
					            leftEyeStyle+
					            leftEyeAction+
					            leftEyeCel+
					            leftEyeSpriteSheet+
					            leftEyeColor1+
					            leftEyeColor2+
					            leftEyePrimaryColor+
					            rightEyeStyle+
					            rightEyeAction+
					            rightEyeCel+
					            rightEyeSpriteSheet+
					            rightEyeColor1+
					            rightEyeColor2+
					            rightEyePrimaryColor+
					            leftEyebrowStyle+
					            leftEyebrowAction+
					            leftEyebrowCel+
					            leftEyebrowSpriteSheet+
					            rightEyebrowStyle+
					            rightEyebrowAction+
					            rightEyebrowCel+
					            rightEyebrowSpriteSheet+
					            hairStyle+
					            hairAction+
					            hairCel+
					            hairSpriteSheet+
					            hairColor,
					CompositeHead(perspective, headShapeStyle, headAction, headCel, headSpriteSheet, headColor, mouthStyle, mouthAction, mouthCel, mouthSpriteSheet, leftEyeStyle, leftEyeAction, leftEyeCel, leftEyeSpriteSheet, leftEyeColor1, leftEyeColor2, leftEyePrimaryColor, rightEyeStyle, rightEyeAction, rightEyeCel, rightEyeSpriteSheet, rightEyeColor1, rightEyeColor2, rightEyePrimaryColor, leftEyebrowStyle, leftEyebrowAction, leftEyebrowCel, leftEyebrowSpriteSheet, rightEyebrowStyle, rightEyebrowAction, rightEyebrowCel, rightEyebrowSpriteSheet, hairStyle, hairAction, hairCel, hairSpriteSheet, hairColor)
		);
		}

	/// <summary>
	/// Dresses the body for the current perspective. For back it builds two cached textures, head
	/// and torso, from fixed sheets. For every other perspective it gathers a list of OutfitPiece
	/// layers for each body slot, starting with bare skin at layer 0 and adding the outfit pieces
	/// from the XML, then hands each list to SetBodyPart2. Skin, hair and the color1 swatches of
	/// outfit entries 0 and 1 are read first.
	/// </summary>
	public virtual void CompositeBody()
	{
		// build hashtable if 
		if(celHashtable == null)
			celHashtable = new Hashtable();

		// get basic stuff we need
		Color skinColor = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string);
		
		string hairStyle = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairStyle",
			0
			) as string;
		string hairColorString = x.GetValueFromTier4(
			XMLLoad.xmlHashtable,
			"xml",
			0,
			"char",
			0,
			"setup",
			0,
			"hairColor",
			0
			) as string;
		Color hairColor = u.GetSwatchColor(XMLLoad.xmlHashtable, hairColorString);
		// The chest color is outfit entry 0's color1 and the seat color is entry 1's color1. The
		// back branch assumes at least two outfit entries.
		Color chestColor = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string);
		Color seatColor = u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string);

		// these values will be used for animations
		if(perspective == "back")
		{
			// The back head lays the hair over the skin-colored head sheet, both from the rest
			// sheets at cel 0. It is cached under perspective plus _head and built only once, so
			// later setup changes never reach this entry.
			if(!celHashtable.ContainsKey(perspective+"_head"))
				celHashtable[perspective+"_head"] = 
					c.OverOperator(
						c.CompositeTwoTextures(c.GetSpriteFromSheet(Resources.Load("Character/"+hairStyle+"_"+perspective+"_hair_rest_lines_sprite.0001") as Texture2D, 256, 256, 0),
						c.GetSpriteFromSheet(Resources.Load("Character/"+hairStyle+"_"+perspective+"_hair_rest_color1_sprite.0001") as Texture2D, 256, 256, 0),
						hairColor
						),
						c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load("Character/style0000_"+perspective+"_head_rest_color1_sprite.0001") as Texture2D, 256, 256, 0), skinColor)
						);
			// A missing head object throws inside the try and is swallowed, the same as on every
			// other assignment in this class.
			try
			{
				GameObject.FindWithTag("head").renderer.material.mainTexture = celHashtable[perspective+"_head"] as Texture;
			}
			catch(System.Exception ex)
			{
			}
			
			
			if(!celHashtable.ContainsKey(perspective+"_torso"))
			{
				// Sleeves use style0000 only when outfit entry 0 is named short-sleeved tshirt,
				// and style0001 otherwise; pants pick style0000 only when entry 1 is short shorts.
				// The nesting wraps chest, both upper sleeves, seat and both upper pants around
				// the skin body, which is the innermost argument. Clothing sheets go to
				// SetColorTexture whole; only the body sheet is cut at cel 0.
				string chest = (x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0) != "short-sleeved tshirt")? "style0001" : "style0000";
				string seat = (x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1) != "short shorts")? "style0001" : "style0000";
				celHashtable[perspective+"_torso"] = 
					c.OverOperator(
						c.SetColorTexture((Resources.Load("Character/style0000_"+perspective+"_chest_rest_color1_sprite.0001") as Texture2D), chestColor),
						c.OverOperator(
							c.SetColorTexture((Resources.Load("Character/"+chest+"_"+perspective+"_sleeveUpperLeft_rest_color1_sprite.0001") as Texture2D), chestColor),
							c.OverOperator(
								c.SetColorTexture((Resources.Load("Character/"+chest+"_"+perspective+"_sleeveUpperRight_rest_color1_sprite.0001") as Texture2D), chestColor),
								c.OverOperator(
									c.SetColorTexture((Resources.Load("Character/style0000_"+perspective+"_seat_rest_color1_sprite.0001") as Texture2D), seatColor),
									c.OverOperator(
										c.SetColorTexture((Resources.Load("Character/"+seat+"_"+perspective+"_pantUpperLeft_rest_color1_sprite.0001") as Texture2D), seatColor),
										c.OverOperator(
											c.SetColorTexture((Resources.Load("Character/"+seat+"_"+perspective+"_pantUpperRight_rest_color1_sprite.0001") as Texture2D), seatColor),
											c.SetColorTexture((c.GetSpriteFromSheet(Resources.Load("Character/style0000_"+perspective+"_body_rest_color1_sprite.0001") as Texture2D, 256, 256, 0)), skinColor)
											))))));
			}
			try
			{
				GameObject.FindWithTag("torso").renderer.material.mainTexture = celHashtable[perspective+"_torso"] as Texture;
			}
			catch(System.Exception ex)
			{
			}
		}
		else
		{
			// Number of outfit entries in setup; the loop below expands each entry into its
			// pieces.
			int outfitCount = x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit");
			// UnityScript.Lang.Array is a growable untyped list; Push appends and length counts
			// its entries.
			UnityScript.Lang.Array hairBack = new UnityScript.Lang.Array();
			Texture2D hairBackColorSheet
				= Resources.Load("Character/"+hairStyle+"_"+perspective+"_hairBack_rest_color1_sprite.0001") as Texture2D;
			Texture hairBackLinesSheet
				= Resources.Load("Character/"+hairStyle+"_"+perspective+"_hairBack_rest_lines_sprite.0001") as Texture2D;
			// Back hair is added only when its color sheet loads, and the hasLines argument then
			// follows whether a lines sheet also exists. OutfitPiece takes type, style, isOpaque,
			// hasLines, hasColor1, hasColor2, two colors, primary and layer, in the order named in
			// the outfit loop.
			if(hairBackColorSheet)
			{
				if(hairBackLinesSheet)
					hairBack.Push(new OutfitPiece("hairBack", hairStyle, true, true, true, false, hairColor, new Color(0, 0, 0), true, 0));
				else
					hairBack.Push(new OutfitPiece("hairBack", hairStyle, true, false, true, false, hairColor, new Color(0, 0, 0), true, 0));
			}
			UnityScript.Lang.Array seat = new UnityScript.Lang.Array();
			UnityScript.Lang.Array chest = new UnityScript.Lang.Array();
			// Each slot list starts with an opaque style0000 skin piece at layer 0, colored with
			// skinColor, so no slot list is ever empty except the hands.
			chest.Push(new OutfitPiece("torso", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array sleeveUpperRight = new UnityScript.Lang.Array();
			sleeveUpperRight.Push(new OutfitPiece("armUpperRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array sleeveUpperLeft = new UnityScript.Lang.Array();
			sleeveUpperLeft.Push(new OutfitPiece("armUpperLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array sleeveLowerRight = new UnityScript.Lang.Array();
			sleeveLowerRight.Push(new OutfitPiece("armLowerRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array sleeveLowerLeft = new UnityScript.Lang.Array();
			sleeveLowerLeft.Push(new OutfitPiece("armLowerLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array handRight = new UnityScript.Lang.Array();
			// Hands get a lines layer only in front. For perspectives other than front and
			// rightSide both hand lists stay empty, and SetBodyPart2 then does nothing for them.
			if(perspective == "front")
				handRight.Push(new OutfitPiece("handRight", "style0000", true, true, true, false, skinColor, new Color(0, 0, 0), true, 0));
			else if(perspective == "rightSide")
				handRight.Push(new OutfitPiece("handRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			else
				Debug.Log("No hand!");
			UnityScript.Lang.Array handLeft = new UnityScript.Lang.Array();
			if(perspective == "front")
				handLeft.Push(new OutfitPiece("handLeft", "style0000", true, true, true, false, skinColor, new Color(0, 0, 0), true, 0));
			else if(perspective == "rightSide")
				handLeft.Push(new OutfitPiece("handLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			else
				Debug.Log("No hand!");
			UnityScript.Lang.Array pantUpperRight = new UnityScript.Lang.Array();
			pantUpperRight.Push(new OutfitPiece("legUpperRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array pantUpperLeft = new UnityScript.Lang.Array();
			pantUpperLeft.Push(new OutfitPiece("legUpperLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array pantLowerRight = new UnityScript.Lang.Array();
			pantLowerRight.Push(new OutfitPiece("legLowerRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array pantLowerLeft = new UnityScript.Lang.Array();
			pantLowerLeft.Push(new OutfitPiece("legLowerLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array shoeRight = new UnityScript.Lang.Array();
			shoeRight.Push(new OutfitPiece("footRight", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			UnityScript.Lang.Array shoeLeft = new UnityScript.Lang.Array();
			shoeLeft.Push(new OutfitPiece("footLeft", "style0000", true, false, true, false, skinColor, new Color(0, 0, 0), true, 0));
			// For each outfit entry, its name, two colors, primary flag and layer come from setup.
			// The outfit's definition then lists its pieces, and each piece's chosen style
			// supplies the four flags.
			for (int i=0; i<outfitCount; i++)
			{
				string outfit = x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i) as string;
				string outfitColor1 = x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color1", 0) as string;
				Color outfitColor = u.GetSwatchColor(XMLLoad.xmlHashtable, outfitColor1);
				string outfitColor2 = x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color2", 0) as string;
				Color outfitColorK = u.GetSwatchColor(XMLLoad.xmlHashtable, outfitColor2);
				// This one layer value is given to every piece of the outfit, and SetBodyPart2
				// later uses it as a material index and as part of the cache key.
				bool primary = bool.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "primary", 0) as string);
				int layer = int.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "layer", 0) as string);
				int outfitID = x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "outfit", outfit);
				int pieceCount = x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "outfit", outfitID, "piece");
				for (int j=0; j<pieceCount; j++)
				{
					string piece = x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "outfit", outfitID, "piece", j) as string;
					int pieceID = x.GetTier3ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", piece);
					string pieceStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "outfit", outfitID, "piece", j) as string;
					// The style entry is found by the piece's style value, so the flags below
					// belong to that style and not to the piece in general.
					int style = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", pieceID, "style", pieceStyle);
					bool isOpaque = bool.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", pieceID, "style", style, "isOpaque", 0) as string);
					bool hasLines = bool.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", pieceID, "style", style, "hasLines", 0) as string);
					bool hasColor1 = bool.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", pieceID, "style", style, "hasColor1", 0) as string);
					bool hasColor2 = bool.Parse(x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "piece", pieceID, "style", style, "hasColor2", 0) as string);

					OutfitPiece outfitPiece = new OutfitPiece(piece, pieceStyle, isOpaque, hasLines, hasColor1, hasColor2, outfitColor, outfitColorK, primary, layer);
					// Pieces are sorted into slot lists by name, and a piece whose name matches no
					// case is dropped. Hands and hairBack have no case, so outfits never add to
					// them.
					switch(piece)
					{
					case "seat":
						seat.Push(outfitPiece);
						break;
					case "chest":
						chest.Push(outfitPiece);
						break;
					case "sleeveUpperRight":
						sleeveUpperRight.Push(outfitPiece);
						break;
					case "sleeveUpperLeft":
						sleeveUpperLeft.Push(outfitPiece);
						break;
					case "sleeveLowerRight":
						sleeveLowerRight.Push(outfitPiece);
						break;
					case "sleeveLowerLeft":
						sleeveLowerLeft.Push(outfitPiece);
						break;
					case "pantUpperRight":
						pantUpperRight.Push(outfitPiece);
						break;
					case "pantUpperLeft":
						pantUpperLeft.Push(outfitPiece);
						break;
					case "pantLowerRight":
						pantLowerRight.Push(outfitPiece);
						break;
					case "pantLowerLeft":
						pantLowerLeft.Push(outfitPiece);
						break;
					case "shoeRight":
						shoeRight.Push(outfitPiece);
						break;
					case "shoeLeft":
						shoeLeft.Push(outfitPiece);
						break;
					}
				}
			}
			// With no back hair, the hairBack object gets the transparentPixel resource, cached
			// under perspective plus _hairBack.
			if(hairBack.length > 0)
			{
				SetBodyPart2(hairBack);
			}
			else
			{
				if(!celHashtable.ContainsKey(perspective+"_hairBack"))
					celHashtable[perspective+"_hairBack"] = 
						Resources.Load("transparentPixel") as Texture;
				try
				{
					GameObject.FindWithTag("hairBack").renderer.material.mainTexture = celHashtable[perspective+"_hairBack"] as Texture;
				}
				catch(System.Exception ex)
				{
				}
			}
			
			// Each slot list is applied on its own. Since SetBodyPart2 caches by perspective, type
			// and layer, calling CompositeBody again reuses every texture built on the first call.
			SetBodyPart2(chest);
			SetBodyPart2(seat);
			SetBodyPart2(sleeveUpperLeft);
			SetBodyPart2(sleeveLowerLeft);
			SetBodyPart2(handLeft);
			SetBodyPart2(sleeveUpperRight);
			SetBodyPart2(sleeveLowerRight);
			SetBodyPart2(handRight);
			SetBodyPart2(pantUpperLeft);
			SetBodyPart2(pantLowerLeft);
			SetBodyPart2(shoeLeft);
			SetBodyPart2(pantUpperRight);
			SetBodyPart2(pantLowerRight);
			SetBodyPart2(shoeRight);
		}
	}
	/// <summary>
	/// Returns the index of the piece with the highest layer, or -1 for an empty array. Only a
	/// strictly higher layer replaces the current best, so ties keep the earliest index: layers 0,
	/// 2, 2, 1 give index 1.
	/// </summary>
	public virtual int TopmostOutfitPiece(UnityScript.Lang.Array arr) {
		// no pieces are in the outfitPiece array
		if(arr.length != 0) {
			// assume index 0 as the first one to check
			int topInd = 0;
			// The first piece seeds both the best index and the best layer, so the loop starts at
			// 1.
			OutfitPiece piece = arr[0] as OutfitPiece;
			int top = (int)(piece.layer);
			
			// check if there is another item we should check for
			for(int i = 1; i < arr.length; i++) {
				// see if this item has a higher layer value; if so, then save its index for final index to use
				piece = arr[i] as OutfitPiece;
				if(piece.layer > top) {
					// save index and new top counter
					top = (int)(piece.layer);
					topInd = i;
				}
			}
			return topInd;
		}
		return -1;
	}

	/// <summary>
	/// Flattens a slot's pieces into one texture from the top layer down. The highest piece is
	/// precomposited; if it is not opaque and other pieces remain, it is laid over the result of
	/// recursing on the rest. With an opaque skin piece at layer 0 and a non-opaque shirt at layer
	/// 1, the result is OverOperator(shirt, skin). The array must not be empty, and pieces are
	/// removed from the caller's own list.
	/// </summary>
	public virtual Texture2D SetBodyPart(UnityScript.Lang.Array pieceArray) {
		// assume top-most piece of array
		int topInd = TopmostOutfitPiece(pieceArray);
		
		// if only one item in array piece, SOMETIMES skip composite
		OutfitPiece coveringPiece = pieceArray[topInd] as OutfitPiece;
		if(coveringPiece.isOpaque || (pieceArray.length == 1)) {
			// if this piece is opaque or is the last piece in the array set, return this piece straight up
			return coveringPiece.Precomposite(0);
		}
		else {
			// otherwise, precomposite this opaque piece and then pass it to this method again to compose with new array without this piece
			Texture2D coveredPiece = coveringPiece.Precomposite(0);
			// remove this outfit piece from the array
			pieceArray.RemoveAt(topInd);
			// The top piece is removed before the recursion, so each level sees one piece fewer
			// and the recursion ends at one piece or at an opaque top.
			return c.OverOperator(coveredPiece, SetBodyPart(pieceArray));
		}
	}

	/// <summary>
	/// Unlike SetBodyPart, builds no combined texture. Each piece is precomposited on its own and
	/// put on the object whose tag matches its renamed type. Torso, upper legs and upper arms take
	/// one material per layer; every other part has a single material, so when several pieces share
	/// such a part, the last one in the array is what stays on it.
	/// </summary>
	public virtual void SetBodyPart2(UnityScript.Lang.Array pieceArray) {
		OutfitPiece piece = null;
		int layer;
		string type = "";

		// for each piece
		for(int i = 0; i < pieceArray.length; i++) {
			// Pieces are handled in array order, skin first and outfit pieces after, as
			// CompositeBody pushed them.
			piece = pieceArray[i] as OutfitPiece;
			layer = (int)(piece.layer);
			type = piece.type;

			// if you call gameobject with tag name, use the body part name in xml, not the limb name (body part + Upper/Lower + Left/Right)
			type = type.Replace("chest", "torso");
			type = type.Replace("seat", "pelvis");
			type = type.Replace("shoe", "foot");
			type = type.Replace("pant", "leg");
			type = type.Replace("sleeve", "arm");
			if(type == "torso" || type.Contains("legUpper") || type.Contains("armUpper"))
			{
				// The cache key is perspective, underscore, type and layer, for example
				// front_armUpperLeft1. Style and color are not part of it, so the first texture
				// built for a slot and layer is reused on every later call.
				if(!celHashtable.ContainsKey(perspective+"_"+type+layer))
					celHashtable[perspective+"_"+type+layer] = piece.Precomposite(0);
				try
				{
					// The layer doubles as the material index, so a torso piece at layer 2 needs
					// at least three materials. An out-of-range index or a missing tag throws and
					// is swallowed.
					GameObject.FindWithTag(type).renderer.materials[layer].mainTexture = celHashtable[perspective+"_"+type+layer] as Texture;
				}
				catch(System.Exception ex)
				{
				}
			}
			else
			{
				if(!celHashtable.ContainsKey(perspective+"_"+type+layer))
					celHashtable[perspective+"_"+type+layer] = piece.Precomposite(0);
				try
				{
					// Parts with a single material get each piece in turn, each one overwriting
					// the mainTexture the previous piece set.
					GameObject.FindWithTag(type).renderer.material.mainTexture = celHashtable[perspective+"_"+type+layer] as Texture;
				}
				catch(System.Exception ex)
				{
				}
			}
		} // end for-i loop
	}
	public virtual void Main(){}
}
