/*
 * Runs a character-dressing screen. OnGUI draws the character panel and colour picker on every GUI
 * pass, and covers the screen with a busy overlay while any change is pending. Update reads the
 * static change flags on CharacterPanel and ColorPicker. For the first flag it finds, in a fixed
 * order, it drops the affected cached cels from Doll.celHashtable, rebuilds through the Doll, and
 * clears that flag. With no flag set, it advances a 24-per-second frame counter and animates the
 * body and face.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DressingScript : MonoBehaviour 
{
	public CharacterPanel characterPanel;
	public ColorPicker colors = new ColorPicker();
	public Doll d = new Doll();
	public XMLLoad x;
	public GameObject popup;
	public bool changing = false;
	public int frameNumber     = 0;
	public float frameTimer    = 0.0f;
	public RectOffset rctOff;
	

	void Start () 
	{
		Time.timeScale = 1;

		Doll.action  = "rest";
		Doll.nextAction  = "rest";

		// If the previous scene wrote "bike" into the Level key, cached cels whose keys contain
		// "rightSidehair" are removed. Any exception during that purge is ignored, and Start
		// carries on.
		if (PlayerPrefs.GetString("Level") == "bike")
		{
			try
			{
				// Keys are collected first and removed afterwards, because a Hashtable cannot be
				// changed while it is being enumerated.
				List<string> del = new List<string>();
				
				foreach (DictionaryEntry h in Doll.celHashtable)
				{
					var key = h.Key as string;

					if (key.Contains("rightSidehair"))
						del.Add(key);
				}

				foreach (string key in del)
				{
					Doll.celHashtable.Remove(key);
				}
			}
			catch (System.Exception)
			{}
		}

		// Overwrites the Level key with this scene's name, so the next scene's Start can tell
		// which scene came before it, as the check above does.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		Time.timeScale            = 1;  
		characterPanel            = new CharacterPanel(0);
		Doll.perspective          = "front";	
	}

	void OnGUI () 
	{
		// A new CharacterPanel replaces the one from Start on every GUI event. Change requests
		// reach Update through the static flags, not through this instance.
		characterPanel             = new CharacterPanel();
		GUI.skin                   = Resources.Load("GUISkin") as GUISkin;
		
		characterPanel.CreateCharacterPanel();
		colors.ScrollBar();

		if (CharacterPanel.changedHair || CharacterPanel.changedOutfit   || 
			ColorPicker.skinColorChange    || ColorPicker.eyeColorChange     || 
			ColorPicker.hairColorChange    || ColorPicker.outfitColorChange  || changing)
		{
			GUIStyle transBG = new GUIStyle();
			transBG.normal.background = (Texture2D)Resources.Load("translucentGreyPixel", typeof(Texture2D));
			transBG.fixedHeight = Screen.height;			transBG.fixedWidth = Screen.width;
			// The style's fixed size overrides the zero-size Rect, so this button spreads the grey
			// texture over the whole screen, on top of the panel drawn earlier.
			GUI.Button (new Rect(0,0,0,0), "", transBG);
			
			GUIStyle UI_overlay = new GUIStyle();
			UI_overlay.normal.background = (Texture2D)Resources.Load("art_processing_tx", typeof(Texture2D));
			UI_overlay.fixedHeight = 64;			UI_overlay.fixedWidth = 256;
			// Centres a 256 by 64 image. On a 1024 by 768 screen its top-left corner is at 1024/2
			// - 128 = 384 and 768/2 - 32 = 352.
			GUI.Button (new Rect(Screen.width/2 - UI_overlay.fixedWidth/2, Screen.height/2 - UI_overlay.fixedHeight/2,0,0), "", UI_overlay);
		}
	}

	void Update()
	{
		//	Once changes have occurred, don't change anything, run the animation and display the progress bar.
		if (CharacterPanel.changedHair || CharacterPanel.changedOutfit   || 
			ColorPicker.skinColorChange    || ColorPicker.eyeColorChange     || 
			ColorPicker.hairColorChange    || ColorPicker.outfitColorChange)
		{
			// The first frame that sees a pending flag only sets changing and returns. OnGUI
			// therefore draws the overlay at least once before the costly rebuild runs on the next
			// frame.
			if (!changing)
			{
				changing = true;
				return;
			}
		}
		// Only the first matching branch runs. Each one removes the cels its change makes stale,
		// so they are gone from the cache when CompositeBody and the animate calls run.
		if (CharacterPanel.changedHair)
		{
			List<string> del = new List<string>();
				
			foreach (DictionaryEntry h in Doll.celHashtable)
			{
				var keyH = h.Key as string;
					
				if (keyH.Contains("front_hair")
					|| keyH.Contains("rightSide_hair")
					|| keyH.Contains("back_hair"))
					del.Add(keyH);
			}
				
			foreach (string keyH in del)
			{
				Doll.celHashtable.Remove(keyH);
			}

			// The flag is cleared before rebuilding. On the next frame the else branch resumes
			// normal animation, and it resets changing.
			CharacterPanel.changedHair = false;
			d.CompositeBody();
			Resources.UnloadUnusedAssets();
			d.AnimateHair();
			Resources.UnloadUnusedAssets();	
		}
		else if (ColorPicker.hairColorChange)
		{

			List<string> del = new List<string>();
				
			foreach (DictionaryEntry h in Doll.celHashtable)
			{
				var keyHCC = h.Key as string;
					
				if (keyHCC.Contains("front_hair")
					|| keyHCC.Contains("rightSide_hair")
					|| keyHCC.Contains("back_hair")
					|| keyHCC.Contains("hairIcon_"))
					del.Add(keyHCC);
			}
				
			foreach (string keyHCC in del)
			{
				Doll.celHashtable.Remove(keyHCC);
			}

			ColorPicker.hairColorChange = false;
			// A hair colour change also removes the hairIcon_ entries, so the panel's hair icons
			// are repopulated before the body and hair are rebuilt.
			characterPanel.PopulateHairIcons();
			Resources.UnloadUnusedAssets();	
			d.CompositeBody();
			Resources.UnloadUnusedAssets();	
			d.AnimateHair();
			Resources.UnloadUnusedAssets();		
		}
		else if (ColorPicker.eyeColorChange)
		{
			List<string> del = new List<string>();
			
			foreach (DictionaryEntry h in Doll.celHashtable)
			{
				var keyEye = h.Key as string;
				
				if (keyEye.Contains("frontleftEye")
					|| keyEye.Contains("rightSideleftEye")
					|| keyEye.Contains("frontrightEye")
					|| keyEye.Contains("rightSiderightEye"))
					del.Add(keyEye);
			}
			
			foreach (string keyEye in del)
			{
				Doll.celHashtable.Remove(keyEye);
			}

			ColorPicker.eyeColorChange = false;
			// Calls AnimateFace for frames 0 to 119 in a single frame, rather than one frame per
			// update.
			for (var i = 0; i < 120; i++)
			d.AnimateFace(i);
			Resources.UnloadUnusedAssets();		
		}
		else if (ColorPicker.skinColorChange)
		{
			// A skin change empties the whole cel cache instead of filtering it by key.
			Doll.celHashtable.Clear();

			d.CompositeBody();
			Resources.UnloadUnusedAssets();		
			ColorPicker.skinColorChange = false;
			for (var i = 0; i < 120; i++)
			d.AnimateFace(i);
			Resources.UnloadUnusedAssets();		
		}
		else if (CharacterPanel.changedOutfit || ColorPicker.outfitColorChange)
		{
			List<string> del = new List<string>();
			
			foreach (DictionaryEntry h in Doll.celHashtable)
			{
				var keyO = h.Key as string;
				
				// These substrings also match the front_hair, rightSide_hair and back_hair keys,
				// so an outfit change drops the hair cels too. Both outfit flags are cleared only
				// after CompositeBody returns.
				if (keyO.Contains("front_")
				    	|| keyO.Contains("rightSide_")
				    	|| keyO.Contains("back_"))
					del.Add(keyO);
			}
			
			foreach (string key2 in del)
			{
				Doll.celHashtable.Remove(key2);
			}

			d.CompositeBody();
			Resources.UnloadUnusedAssets();	
			CharacterPanel.changedOutfit = false;
			ColorPicker.outfitColorChange = false;
		}
		else
		{
			// With nothing pending, frameTimer grows by 24 per second and is floored to a whole
			// frame number. For example, after 0.5 s it is 12, so AnimateFace receives 12.
			changing = false;
			frameTimer           += Time.deltaTime * 24;
			frameNumber           = Mathf.FloorToInt(frameTimer);
			d.CompositeBody();
			d.AnimateFace(frameNumber);
		}
	}
}
