/*
 * Draws a food quickselect interface with Unity's immediate-mode GUI, so the selector and drawer
 * methods belong inside an OnGUI pass. CreateQuickselectCategorySelector stacks one button per
 * category and returns the chosen index, which the caller passes to CreateQuickselectDrawer; its
 * done button clears Television's static message state and loads the "dressing" level.
 * CreateQuickselectDrawer tints a tagged background through CreateQuickselectBG, then lists the
 * category's items in a scroll view. Pressing an item destroys the previously spawned object and
 * spawns the new one at a point derived from maxScreenCoordinates. That value is set by
 * InstantiateUIBGObjects, so that method has to run first. Most state is static and shared by
 * every instance.
 */
using System;
using UnityEngine;

[Serializable]
public class QuickselectScrollDrawer
{
	/// <summary>
	/// Scroll position carried from one GUI frame to the next; without it the drawer would snap
	/// back to the top on every repaint.
	/// </summary>
	public static Vector2 uiQuickselectDrawerScrollView = Vector2.zero;
	private int counter;
	/// <summary>
	/// Keeps the last pressed category, so it stays 0 and shows the first category until a category
	/// button is pressed.
	/// </summary>
	public static int categoryID;
	private float spellRate = 1;
	private float nextSpellSpawn;
	
	/// <summary>
	/// Paired with lastSpawnedObject so that only one spawned item exists at a time: the next pick
	/// removes it first.
	/// </summary>
	public static bool anObjectsAlreadyBeenSpawned;
	public static GameObject lastSpawnedObject;
	
	/// <summary>
	/// Set by any category or item press; this class never reads it or clears it.
	/// </summary>
	public static bool drawerHasBeenTouched;
	
	public static bool foodHasBeenTouched;
	
	public static bool hasEaten;
	public static string foodgroup;
	public static bool soy;
	public static bool wholegrain;
	public static bool water;

	// declare component behaviour tiers
	public string tier1Tag = "xml";
	public int tier1ID = 0;
	public string tier2Tag = "ui";
	public int tier2ID = 0;
	public string tier3Tag = "quickselect";
	public int tier3ID = 0;
	public string tier5Tag = "item";

	public static Vector3 maxScreenCoordinates;
	public static Vector3 spawnWorldPoint;
	
	public GameObject uiQuickselectPlateBGObject;
	
	public XMLLoad x = new XMLLoad();
	public Utilities u = new Utilities();
	public Television television = new Television();
	
	/// <summary>
	/// Background inset packed as x, y, width, height in x, y, z, w; CreateQuickselectDrawer writes
	/// it immediately before CreateQuickselectBG reads it.
	/// </summary>
	public static Vector4 quickselectBGGOPI;
	
	public virtual void InstantiateUIBGObjects()
	{
		// Cached in a static so that CreateQuickselectDrawer can later build its spawn point from
		// it.
		maxScreenCoordinates = u.GetMaxScreenCoordinates();
		
	    Vector3 bgPosition = new Vector3();
		// The id selects the "launchpad" entry whose prefabname is read below.
		int id = x.GetTier5ID(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, "art", 0, "bg", 0, tier5Tag, "launchpad");
		
		bgPosition = u.GetObjectCenterFromUpperRight(maxScreenCoordinates, 2.4f, 1.7f); 
		
		// The looked-up name is used as a resource path, and the prefab is created at bgPosition,
		// turned 180 degrees about Y.
		GameObject result = (GameObject) Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, "art", 0, "bg", 0, tier5Tag, id, "prefabname", 0) as string, typeof(GameObject));
		this.uiQuickselectPlateBGObject = (UnityEngine.Object.Instantiate(result, bgPosition, Quaternion.Euler(0, 180, 0)) as GameObject);			
	}
	
	// check for screen size and adjust gui accordingly
	public virtual int CreateQuickselectCategorySelector()
	{
	    float sizeRatioHeightSelector = 50;
	    float sizeRatioWidthSelector = 50;
        float scaledWidthSelector = u.OffsetCoordinateByScaledHeight(sizeRatioHeightSelector);
        // The group is one button wide and 7.5 buttons tall: with both ratios at 50, the width
        // comes from the scaled 50 and the height from the scaled 375.
        float scaledHeightSelector = u.OffsetCoordinateByScaledHeight(sizeRatioWidthSelector*7.5f);
		
		// The column starts 18.7% of the way down the screen; on a 640-pixel screen that is y =
		// 119.68.
		Vector2 quickselectDrawerPosition = new Vector2(0, Screen.height * 0.187f);
		// begin height offset
		
		int buttonWidth = (int)u.OffsetCoordinateByScaledHeight(sizeRatioHeightSelector);
		int buttonHeight = (int) u.OffsetCoordinateByScaledHeight(sizeRatioWidthSelector);
		// The offset equals the button height, so the buttons stack with no gap: button 2 sits at
		// y = 2 × buttonHeight inside the group.
		int buttonOffset = (int)(buttonHeight * 1.0f);
		int total = 0;
		
		// begin category selcetor// groupbegin starts	
		GUI.BeginGroup(new Rect(quickselectDrawerPosition.x, quickselectDrawerPosition.y, scaledWidthSelector, scaledHeightSelector));
		
		// The category count is looked up again on every pass of the loop.
		for(int i = 0; i<x.GetTier4IDCount(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, "category");i++)
		{
			total = i*buttonOffset;
			
			if(GUI.Button(new Rect(0f, total, buttonWidth, buttonHeight), (Texture) Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, 
				tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, 
				tier3ID, "category", i, "attributes", 0, "texturename", 0) as string, typeof(Texture))))
			{
				// Several presses can't happen in one frame in practice, but if they did, the last
				// index would win.
				categoryID = i;
				drawerHasBeenTouched = true;
			}
		}

		GUI.EndGroup();
		
		// The done button sits just right of the category column, offset by half a scrollbar
		// width, with its top at a scaled 604.
		if(GUI.Button(new Rect(u.OffsetCoordinateByScaledHeight(sizeRatioHeightSelector) + GUI.skin.verticalScrollbar.fixedWidth/2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(96), u.OffsetCoordinateByScaledHeight(64)), Resources.Load("art_done_btn_tx") as Texture))
		{
			// Television's static message state is cleared before the scene changes, because
			// statics survive the level load.
			Television.postActive = false;
			Television.tvScreenOpening = false;
			Television.targetHeight = 0;
			Television.oldMessage = string.Empty;
			Application.LoadLevel("dressing");
		}
		
		// Returns the stored static, so the previous choice comes back when nothing was pressed
		// this frame.
		return categoryID;
	}
	
	// end category selector // group ends
	
	// start quickselect drawer
	public virtual void CreateQuickselectDrawer(int categoryID)
	{														
		// Reads maxScreenCoordinates, which stays at its zero default until InstantiateUIBGObjects
		// has run.
		spawnWorldPoint = u.GetSpawnPoint(maxScreenCoordinates,1.275f,1.0f,.9f);
		//find constant width
		float drawerWidth = Mathf.Ceil(u.OffsetCoordinateByScaledHeight(85)+GUI.skin.verticalScrollbar.fixedWidth);
		float maxDrawerHeight = u.OffsetCoordinateByScaledHeight(480);
		Vector2 quickselectDrawerPosition = new Vector2(u.OffsetCoordinateByScaledHeight(55), Screen.height*(.1f+.077f));
		float scaledDrawerWidth = u.OffsetCoordinateByScaledHeight(85);
		// Right Side Buttons
		int buttonImageSizeX = (int)u.OffsetCoordinateByScaledHeight(80);
		int buttonImageSizeY = (int)u.OffsetCoordinateByScaledHeight(80);
		// Content height is item count × button height; for example, 10 items at 80 give 800, more
		// than the scaled 480 viewport, so the view scrolls.
		float scaledMaxDrawerHeight = x.GetTier5IDCount(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, "category", categoryID, this.tier5Tag)*buttonImageSizeY;
		

		// Anchored to the right edge: x is the screen width minus a scaled 91 and minus one
		// scrollbar width.
		quickselectBGGOPI = new Vector4(Screen.width - u.OffsetCoordinateByScaledHeight(91) - GUI.skin.verticalScrollbar.fixedWidth, u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(93), u.OffsetCoordinateByScaledHeight(493));

		
		string categoryName = x.GetNameFromTier4(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, "category", categoryID);
		Color bg = new Color();
		
		// The category name must match exactly; any other name gives Color.clear, which makes the
		// background fully transparent.
		if(categoryName == "fruits") bg = new Color(1f,0.459f,0.584f);
		else if(categoryName == "veggies") bg = new Color(0.521f,0.894f,0.247f);
		else if(categoryName == "grains") bg = new Color(0.894f,0.718f,0.467f);
		else if(categoryName == "proteins") bg = new Color(0.663f,0.427f,0.71f);
		else if(categoryName == "dairy") bg = new Color(0.537f,0.647f,0.859f);
		else if(categoryName == "beverages") bg = new Color(0.792f,0.855f,0.949f);
		else if(categoryName == "sometimesFoods") bg = new Color(0.839f,0.8f, 0.576f);
		else bg = Color.clear;
	
	
		// Runs every GUI frame, so the inset and the tint follow screen-size changes and category
		// switches at once.
		CreateQuickselectBG(bg);
		
		
		// begin scrollview
		uiQuickselectDrawerScrollView = GUI.BeginScrollView(new Rect(quickselectDrawerPosition.x, quickselectDrawerPosition.y, drawerWidth, maxDrawerHeight), uiQuickselectDrawerScrollView, new Rect(0, 0, scaledDrawerWidth, scaledMaxDrawerHeight));

		// The scroll view begun just above must be closed by GUI.EndScrollView at the end, even
		// when the category has no items.
		Vector2 buttonPosition = Vector2.zero;
			
		// per item based on category type		
		for(int i = 0; i<x.GetTier5IDCount(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, "category", categoryID, this.tier5Tag);i++) 
		{
			// offset to counter:
			buttonPosition.y = i*buttonImageSizeY; 

			// On press, the old object is removed before the new one is created, so spawns at the
			// same point never pile up.
			if(GUI.Button(new Rect(buttonPosition.x, buttonPosition.y, buttonImageSizeX, buttonImageSizeY), (Texture) Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, tier1Tag, tier1ID, 
				tier2Tag, tier2ID, tier3Tag, tier3ID, "category", categoryID, this.tier5Tag, i, "texturename", 0) as string, typeof(Texture))))
			{
				drawerHasBeenTouched = true;
				
				if(anObjectsAlreadyBeenSpawned)
				{
					// Skipped on the first pick, when lastSpawnedObject has not yet been assigned.
					u.DestroyLastSpawnedObject(lastSpawnedObject, spawnWorldPoint);
				}
				// The item is picked by category index and item index i, and is spawned at
				// spawnWorldPoint.
				lastSpawnedObject = u.CreateSpawnedObject(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, "category", categoryID, this.tier5Tag, i, spawnWorldPoint);
				
				anObjectsAlreadyBeenSpawned = true;
			}
		}
		

		
		// end scrollview
		GUI.EndScrollView();
	}
	// end quickselect drawer
	
	public virtual void CreateQuickselectBG(Color bgColor)
	{
		// Looked up by tag on every call; the scene needs an object with this tag that carries a
		// GUITexture.
		GameObject background = GameObject.FindGameObjectWithTag("ui_quickselect_background_gt");
		Rect guiPixelInset = new Rect(quickselectBGGOPI.x, quickselectBGGOPI.y, quickselectBGGOPI.z, quickselectBGGOPI.w);
		
		// Takes its inset from quickselectBGGOPI, so it depends on the drawer having just filled
		// in that vector.
		background.guiTexture.pixelInset = guiPixelInset;
		background.guiTexture.color = bgColor;
	}
	
	// Use this for initialization
	public virtual void Main()
	{
	
	}
}
