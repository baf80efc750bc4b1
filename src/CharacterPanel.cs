/*
 * Draws an immediate-mode GUI side panel: a three-icon toolbar chooses between appearance,
 * activities and eating, and below it one scrollable drawer of icon buttons is shown according to
 * seven static flags. Each of the seven methods ending in ScrollViewActive sets exactly one flag,
 * and ScrollViewInactive clears all of them, so at most one drawer draws per pass. Buttons move
 * between drawers, write the chosen activity and background to PlayerPrefs and load a scene, or
 * edit outfit and hair entries in XMLLoad.xmlHashtable while switching the ColorPicker mode.
 * Because the flags, icons and scroll position are static, every instance shares one panel state,
 * and CreateCharacterPanel must run inside a GUI pass.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

[Serializable]
public class CharacterPanel{
	public Utilities u;
	/// <summary>
	/// Shared by every drawer, so switching drawers keeps the previous scroll offset instead of
	/// returning to the top.
	/// </summary>
	public static Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Selected toolbar tab: 0 appearance, 1 activities, 2 eating; GUI.Toolbar writes it back on
	/// every pass.
	/// </summary>
	public static int toolbarInt;
	/// <summary>
	/// Static, and assigned only by the int constructor and CreateCharacterPanel;
	/// CreateCharacterPanel reads its Length first, so it must already be set before the first
	/// draw.
	/// </summary>
	public static Texture[] toolbarIcons;
	public static int oldSelection;
	public static int subToolbarInt;
	public static Texture[] subToolbarIcons;
	public Composite c;
	public ColorPicker colors;
	public Doll d;
	public XMLLoad x;
	public static bool hairLoaded;
	public System.Collections.IDictionaryEnumerator myEnum;
	public string key;
	public static Texture[] characterPanelScrollDrawerIcons;
	public UnityScript.Lang.Array removeKeys;
	/// <summary>
	/// Set when an outfit button picks a different garment; nothing in this class clears it.
	/// </summary>
	public static bool changedOutfit;
	/// <summary>
	/// Recomputed on each hair button press: true only when the chosen style differed from the
	/// stored one.
	/// </summary>
	public static bool changedHair;
	/// <summary>
	/// Seven drawer flags; the methods ending in ScrollViewActive keep at most one of them true.
	/// </summary>
	public static bool appearanceScrollView;
	public static bool activitiesScrollView;
	public static bool appearanceFaceScrollView;
	public static bool appearanceTopsScrollView;
	public static bool appearanceBottomsScrollView;
	public static bool activitiesBackgroundScrollView;
	public static bool appearanceFaceHairScrollView;
	public int fontSize;
	/// <summary>
	/// Leaves the static toolbar icons, selected tab, drawer flags and scroll position unchanged.
	/// </summary>
	public CharacterPanel() {
		u = new Utilities();
		c = new Composite();
		colors =  new ColorPicker();
		d = new Doll();
		x = new XMLLoad();
		removeKeys = new UnityScript.Lang.Array();
		fontSize = 12;
	}
	/// <summary>
	/// Resets the shared state: setting becomes the selected tab and the scroll returns to the top,
	/// while the appearance drawer and the highlighted appearance icon are set whatever setting is.
	/// </summary>
	public CharacterPanel( int setting ) {
		u = new Utilities();
		toolbarInt = setting;
		scrollPosition = Vector2.zero;
		c = new Composite();
		colors =  new ColorPicker();
		d = new Doll();
		x = new XMLLoad();
		AppearanceScrollViewActive();
		toolbarIcons = new Texture[] {Resources.Load("appearance_categoryButtonOn_tx") as Texture, Resources.Load("activities_categoryButtonOff_tx") as Texture, Resources.Load("food_categoryButtonOff_tx") as Texture};
		removeKeys = new UnityScript.Lang.Array();
		fontSize = 12;

	}
	public virtual void CreateCharacterPanel() {
		// Each toolbar icon takes 64 px, e.g. 192 x 64 for three icons; Mathf.Min keeps the
		// smaller of that and the OffsetCoordinateByScaledHeight result, so the toolbar may shrink
		// but never exceeds 64 px per icon.
		float toolbarWidth = (64f * toolbarIcons.Length);
		float toolbarHeight = 64f;
		toolbarWidth = Mathf.Min(toolbarWidth,u.OffsetCoordinateByScaledHeight(toolbarWidth));
		toolbarHeight = Mathf.Min (toolbarHeight,u.OffsetCoordinateByScaledHeight(toolbarHeight));
		Vector2 toolbarPosition = new Vector2(8f,0.0f);
		toolbarInt = GUI.Toolbar(new Rect(toolbarPosition.x,toolbarPosition.y,toolbarWidth,toolbarHeight), toolbarInt,toolbarIcons);
		switch(toolbarInt){
		case 0:
			// The icon set is rebuilt only when a control changed this pass, moving the On texture
			// to the chosen tab and resetting the color picker and drawer.
			if(GUI.changed){
				toolbarIcons = new Texture[] {Resources.Load("appearance_categoryButtonOn_tx") as Texture, Resources.Load("activities_categoryButtonOff_tx") as Texture, Resources.Load("food_categoryButtonOff_tx") as Texture};
				ColorPicker.scrollBarActive = false;
				AppearanceScrollViewActive();
			}
			break;
		case 1:
			if(GUI.changed){
				toolbarIcons = new Texture[] {Resources.Load("appearance_categoryButtonOff_tx") as Texture, Resources.Load("activities_categoryButtonOn_tx") as Texture, Resources.Load("food_categoryButtonOff_tx") as Texture};
				ColorPicker.scrollBarActive = false;
				ActivitiesScrollViewActive();
			}
			break;
		case 2:
			// Unlike tabs 0 and 1, this runs without a GUI.changed check, so the eating scene
			// loads on any pass where tab 2 is selected.
			toolbarIcons = new Texture[] {Resources.Load("appearance_categoryButtonOff_tx") as Texture, Resources.Load("activities_categoryButtonOff_tx") as Texture, Resources.Load("food_categoryButtonOn_tx") as Texture};
			ColorPicker.scrollBarActive = false;
			ScrollViewInactive();
			Application.LoadLevel("toeating");
			break;
		}
		//begin scrollView here
		
		float bufferWidth = toolbarWidth;
		// The drawer starts 16 px below the toolbar and shares its width.
		Vector2 buffer = new Vector2(toolbarPosition.x,toolbarPosition.y + toolbarHeight + 16);
		float divisionHeight;
		divisionHeight = 0;
		// Content width leaves room for the vertical scrollbar beside the icons.
		float divisionWidth = bufferWidth - GUI.skin.verticalScrollbar.fixedWidth;
		// Height fills the rest of the screen with a 16 px bottom margin.
		divisionHeight = Screen.height - buffer.y - 16;
		// GameObject.Find returns null when no active object has that name, which makes the next
		// line throw.
		GameObject gameObj = GameObject.Find("ui_quickselect_background_gt2");
		// GUITexture pixel insets count y from the screen bottom, hence Screen.height minus the
		// GUI top; the frame pads 8 px left and right and 16 px top and bottom. Example: screen
		// height 600, buffer.y 80 and divisionHeight 504 give y 0 and height 536.
		gameObj.guiTexture.pixelInset = new Rect(buffer.x - 8,Screen.height - buffer.y - divisionHeight - 16, bufferWidth + 16, divisionHeight + 32);

		float iconHeight;
		float iconWidth;
		float contentHeight;
		float xOffset;
		int i;
		// Only the first true flag is drawn; with all flags false, no drawer appears.
		if (appearanceScrollView){
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("head_categoryButton_tx_hi") as Texture, Resources.Load("upperBody_categoryButton_tx_hi") as Texture, Resources.Load("lowerBody_categoryButton_tx_hi") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			// Content holds n icons with a gap of 10% of an icon between them, matching the button
			// y of iconHeight*i*1.1; three 128 px icons give 384 + 25.6 = 409.6, and the last
			// button spans 281.6 to 409.6.
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			// Centers the icons in the width left beside the scrollbar.
			xOffset = (divisionWidth - iconWidth)/2;
			// BeginScrollView returns the updated offset and must be matched by EndScrollView
			// before the branch ends; the same layout repeats in every drawer below.
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					// Head, upper body and lower body open the face, tops and bottoms drawers.
					switch(i)
					{
					case 0:
						AppearanceFaceScrollViewActive();
						break;
					case 1:
						AppearanceTopsScrollViewActive();
						break;
					case 2:
						AppearanceBottomsScrollViewActive();
						break;
					}
				}
			}
			GUI.EndScrollView();
		}else if (activitiesScrollView){
			// Seven activities: swim and TV load their scenes at once, and the others store the
			// activity in PlayerPrefs and open the background drawer.
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("walk_categoryButton_tx_hi") as Texture, Resources.Load("jog_categoryButton_tx_hi") as Texture, Resources.Load("bike_categoryButton_tx_hi") as Texture, Resources.Load("swim_categoryButton_tx_hi") as Texture, Resources.Load("skating_categoryButton_tx_hi") as Texture, Resources.Load("skateboard_categoryButton_tx_hi") as Texture, Resources.Load("tv_categoryButton_tx_hi") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					switch(i)
					{
					case 0:
						// The stored Activity is later joined to 'to' to name the scene loaded
						// from the background drawer.
						PlayerPrefs.SetString("Activity","walk");
						ActivitiesBackgroundScrollViewActive();
						break;
					case 1:
						PlayerPrefs.SetString("Activity","jog");
						ActivitiesBackgroundScrollViewActive();
					break;
					case 2:
						PlayerPrefs.SetString("Activity","bike");
						ActivitiesBackgroundScrollViewActive();
						break;
					case 3:
						Application.LoadLevel("toswim");
						break;
					case 4:
						PlayerPrefs.SetString("Activity","skate");
						ActivitiesBackgroundScrollViewActive();
						break;
					case 5:
						PlayerPrefs.SetString("Activity","boarding");
						ActivitiesBackgroundScrollViewActive();
						break;
					case 6:
						Application.LoadLevel("totv");
						break;
					}
				}
			}
			GUI.EndScrollView();
		}else if (appearanceFaceScrollView){
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("appearance_face_skin_button_tx") as Texture, Resources.Load("appearance_face_eye_button_tx") as Texture, Resources.Load("appearance_face_hair_button_tx") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					switch(i)
					{
					case 0:
						// Skin and eye turn the color picker on in the matching mode; hair turns
						// it off and opens the hair style drawer, where a pick turns it on again.
						ColorPicker.scrollBarActive = true;
						colors.SkinActive();
						break;
					case 1:
						ColorPicker.scrollBarActive = true;
						colors.EyeActive();
						break;
					case 2:
						ColorPicker.scrollBarActive = false;
						AppearanceFaceHairScrollViewActive();
						break;
					}
				}
			}
			GUI.EndScrollView();
		}else if (appearanceTopsScrollView){
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("appearance_style0000_upperBody_button_tx") as Texture, Resources.Load("appearance_style0001_upperBody_button_tx") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					switch(i)
					{
					case 0:
						ColorPicker.scrollBarActive = true;
						// The tops drawer edits outfit index 0 and the bottoms drawer index 1; the
						// name is written and changedOutfit set only when the choice differs,
						// while the color picker opens in either case.
						if(x.GetNameFromTier4(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",0) != "short-sleeved tshirt"){
							changedOutfit = true;
							x.SetTier4Name(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",0,"short-sleeved tshirt");
						}
						colors.Outfit0Active();
						break;
					case 1:
						ColorPicker.scrollBarActive = true;
						if(x.GetNameFromTier4(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",0) != "tshirt"){
							changedOutfit = true;
							x.SetTier4Name(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",0,"tshirt");
						}
						colors.Outfit0Active();
						break;
					}
				}
			}
			GUI.EndScrollView();
		}else if (appearanceBottomsScrollView){
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("appearance_style0000_lowerBody_button_tx") as Texture, Resources.Load("appearance_style0001_lowerBody_button_tx") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					switch(i)
					{
					case 0:
						ColorPicker.scrollBarActive = true;
						// Same pattern as the tops drawer, on outfit index 1 with Outfit1Active.
						if(x.GetNameFromTier4(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",1) != "short shorts"){
							changedOutfit = true;
							x.SetTier4Name(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",1,"short shorts");
						}
						colors.Outfit1Active();
						break;
					case 1:
						ColorPicker.scrollBarActive = true;
						if(x.GetNameFromTier4(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",1) != "long shorts"){
							changedOutfit = true;
							x.SetTier4Name(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"outfit",1,"long shorts");
						}
						colors.Outfit1Active();
						break;
					}
				}
			}
			GUI.EndScrollView();
		}else if (activitiesBackgroundScrollView){
			characterPanelScrollDrawerIcons = new Texture[] {Resources.Load("art_bg_boardwalk_button_tx") as Texture, Resources.Load("art_bg_neighborhood_button_tx") as Texture, Resources.Load("art_bg_park_button_tx") as Texture, Resources.Load("art_bg_soybeanField_button_tx") as Texture};
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
					switch(i)
					{
					case 0:
						PlayerPrefs.SetString("Background","art_bg_boardwalk_tx");
						// The scene name is 'to' plus the stored activity, so walk loads 'towalk'
						// and boarding loads 'toboarding'.
						Application.LoadLevel("to"+PlayerPrefs.GetString("Activity"));
						break;
					case 1:
						PlayerPrefs.SetString("Background","art_bg_neighborhood_tx");
						Application.LoadLevel("to"+PlayerPrefs.GetString("Activity"));
						break;
					case 2:
						PlayerPrefs.SetString("Background","art_bg_park_tx");
						Application.LoadLevel("to"+PlayerPrefs.GetString("Activity"));
						break;
					case 3:
						PlayerPrefs.SetString("Background","art_bg_soybeanField_tx");
						Application.LoadLevel("to"+PlayerPrefs.GetString("Activity"));
						break;

					}
				}
			}
			GUI.EndScrollView();
		}else if (appearanceFaceHairScrollView){
			// Called on every pass, but PopulateHairIcons loads each icon only once because of its
			// ContainsKey checks.
			PopulateHairIcons();
			// Icon i stands for hair style i, from 0 to 7.
			characterPanelScrollDrawerIcons = new Texture[] {Doll.celHashtable["hairIcon_0"] as Texture, Doll.celHashtable["hairIcon_1"] as Texture, Doll.celHashtable["hairIcon_2"] as Texture, Doll.celHashtable["hairIcon_3"] as Texture, Doll.celHashtable["hairIcon_4"] as Texture, Doll.celHashtable["hairIcon_5"] as Texture, Doll.celHashtable["hairIcon_6"] as Texture, Doll.celHashtable["hairIcon_7"] as Texture };
			iconWidth = u.OffsetCoordinateByScaledHeight(128f);
			iconHeight = u.OffsetCoordinateByScaledHeight (128f);
			contentHeight = characterPanelScrollDrawerIcons.Length * iconHeight + ((characterPanelScrollDrawerIcons.Length - 1) * iconHeight * 0.1f);
			xOffset = (divisionWidth - iconWidth)/2;
			scrollPosition = GUI.BeginScrollView(new Rect(buffer.x,buffer.y,bufferWidth,divisionHeight),scrollPosition,new Rect(0,0,divisionWidth,contentHeight));
			for (i = 0; i < characterPanelScrollDrawerIcons.Length; i ++) {
				if(GUI.Button(new Rect(xOffset, iconHeight*i*1.1f,iconWidth,iconHeight),characterPanelScrollDrawerIcons[i])){
						ColorPicker.scrollBarActive = true;
						colors.HairActive();
						// The static object.Equals compares the stored hairStyle value with
						// 'style000' plus i, so i = 3 gives 'style0003', and the value is
						// rewritten only on a difference. This four-digit form holds because i
						// stays below 10 with eight icons.
						changedHair = (Equals(x.GetValueFromTier4(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"hairStyle",0), "style000"+i))?false:true;
					if(changedHair) x.SetTier4Value(XMLLoad.xmlHashtable,"xml",0,"char",0,"setup",0,"hairStyle",0,"style000"+i);
				}
			}
			GUI.EndScrollView();
		}
	}
	/// <summary>
	/// Each of these methods sets all seven drawer flags, so the named flag turns true and the rest
	/// false, keeping at most one drawer active.
	/// </summary>
	public virtual void AppearanceScrollViewActive() {
		appearanceScrollView = true;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	public virtual void ActivitiesScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = true;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	public virtual void AppearanceFaceScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = true;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	public virtual void AppearanceTopsScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = true;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	public virtual void AppearanceBottomsScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = true;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	public virtual void ActivitiesBackgroundScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = true;
		appearanceFaceHairScrollView = false;
	}
	public virtual void AppearanceFaceHairScrollViewActive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = true;
	}
	/// <summary>
	/// Clears all seven flags, so CreateCharacterPanel draws the toolbar and frame with no drawer;
	/// tab 2 calls it before loading the eating scene.
	/// </summary>
	public virtual void ScrollViewInactive() {
		appearanceScrollView = false;
		activitiesScrollView = false;
		appearanceFaceScrollView = false;
		appearanceTopsScrollView = false;
		appearanceBottomsScrollView = false;
		activitiesBackgroundScrollView = false;
		appearanceFaceHairScrollView = false;
	}
	/// <summary>
	/// Caches the eight hair icon textures in Doll.celHashtable under hairIcon_0 to hairIcon_7. A
	/// key that is already present is skipped even if it maps to null, so an asset that failed to
	/// load once is not loaded again.
	/// </summary>
	public virtual void PopulateHairIcons() {
		if(!Doll.celHashtable.ContainsKey("hairIcon_0")) Doll.celHashtable["hairIcon_0"] = Resources.Load("hairIcon_0",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_1")) Doll.celHashtable["hairIcon_1"] = Resources.Load("hairIcon_1",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_2")) Doll.celHashtable["hairIcon_2"] = Resources.Load("hairIcon_2",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_3")) Doll.celHashtable["hairIcon_3"] = Resources.Load("hairIcon_3",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_4")) Doll.celHashtable["hairIcon_4"] = Resources.Load("hairIcon_4",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_5")) Doll.celHashtable["hairIcon_5"] = Resources.Load("hairIcon_5",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_6")) Doll.celHashtable["hairIcon_6"] = Resources.Load("hairIcon_6",typeof(Texture2D));
		if(!Doll.celHashtable.ContainsKey("hairIcon_7")) Doll.celHashtable["hairIcon_7"] = Resources.Load("hairIcon_7",typeof(Texture2D));
	}
    public virtual void Main() {
    }
}
