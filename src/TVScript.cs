/*
 * Drives an idle "TV" scene. Start composites the doll from behind, picks a random quickselect
 * image from the loaded XML table and sizes a square screen for it. Update moves the screen to a
 * random spot inside a box over the background and swaps the image every imageRotationSpeed
 * seconds. It returns to the dressing scene after 30 seconds. OnGUI adds a button that forces the
 * next swap and a done button that leaves at once.
 */
using System.Linq;
using UnityEngine;

public class TVScript : MonoBehaviour {
	
	public XMLLoad x = new XMLLoad();
	public Utilities u;
	
	public GameObject tvScreen;
	/// <summary>
	/// Seconds since the last image swap. Update compares it with imageRotationSpeed, and OnGUI
	/// pushes it past that value to force a swap.
	/// </summary>
	public float timeSinceLastRotation;
	public float imageRotationSpeed = 2f;
	public int randomCategoryID;
	public int randomItemID;
	
	public GameObject bgImage;
	
	/// <summary>
	/// Viewport-space bounds for the screen's random position. Start derives them from the
	/// background's scale.
	/// </summary>
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	
	public virtual void Start() {
		
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		Doll d = new Doll();

		Doll.perspective = "back";
		
		d.CompositeBody();
		
		u = new Utilities();
		
		// Resets the time scale to 1, so timing here runs at normal speed.
		Time.timeScale = 1;
		
		tvScreen = GameObject.Find("ui_quickselect_background_gt");
		
		// The category index is drawn from 0 up to the number of quickselect categories. The item
		// index is then drawn from the items of that category, and its texturename entry names the
		// Resources texture to load.
		randomCategoryID = (int)Random.Range(0, x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category"));
		randomItemID = (int)Random.Range(0, x.GetTier5IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item"));
		
		tvScreen.guiTexture.texture = Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item", randomItemID, "texturename", 0) as string, typeof(Texture2D)) as Texture2D;
		
		// The side is the smaller of the two scaled 128-pixel values. The width is set first and
		// the height is then copied from it, so the screen is square.
		float hypotenuseLength = Mathf.Min(u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledWidth(128));
		Rect r = tvScreen.guiTexture.pixelInset;
		r.width = hypotenuseLength;
		tvScreen.guiTexture.pixelInset = r;
		
		float squareSideLength = tvScreen.guiTexture.pixelInset.width;
		r = tvScreen.guiTexture.pixelInset;
		r.height = squareSideLength;
		tvScreen.guiTexture.pixelInset = r;
		
		bgImage = GameObject.Find("Background Image");
		
		// The box moves with the background scale. At a scale of 1, x runs from 0.285 to 0.385 and
		// y from 0.515 to 0.6.
		minX = 0.5f - 0.215f*bgImage.transform.localScale.x;
		maxX = 0.5f - 0.115f*bgImage.transform.localScale.x;
		minY = 0.5f + 0.015f*bgImage.transform.localScale.y;
		maxY = 0.5f + 0.100f*bgImage.transform.localScale.y;
		
	}

	public virtual void OnGUI() {
		
		u = new Utilities();
		
		GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
		
		// Top-right button whose size scales with screen height. It sets the timer past the
		// rotation speed so the next Update swaps the image at once.
		if (GUI.Button(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty)){
			
			timeSinceLastRotation = imageRotationSpeed + 1;
			
		}
		
		// The group hugs the right edge and widens by the scrollbar width, keeping the done button
		// in the same place as in other scenes using this skin.
		GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth, Screen.height));
		
		if (GUI.Button(new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth / 2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), Resources.Load("art_done_btn_tx") as Texture, new GUIStyle())) {
			
			Application.LoadLevel("dressing");
			
		}
		
		GUI.EndGroup();
		
	}
	
	public virtual void Update() {
		
		timeSinceLastRotation += Time.deltaTime;
		
		// Each swap picks a new x and y independently inside the min/max box, resets the timer and
		// draws a new category and item.
		if (timeSinceLastRotation > imageRotationSpeed){
			
			Vector3 v = tvScreen.transform.position;
			v.x = Random.Range(minX, maxX);
			tvScreen.transform.position = v;
			
			v = tvScreen.transform.position;
			v.y = Random.Range(minY, maxY);
			tvScreen.transform.position = v;
			
			timeSinceLastRotation = 0;
			
			randomCategoryID = (int)Random.Range(0, x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category"));
			randomItemID = (int)Random.Range(0, x.GetTier5IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item"));
			
			// A failed lookup or load is swallowed, so the screen keeps its previous texture and
			// the next swap tries again.
			try{
				
				tvScreen.guiTexture.texture = Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item", randomItemID, "texturename", 0) as string, typeof(Texture2D)) as Texture2D;
				
			}
			
			catch (System.Exception){}
			
		}
		
		// Time since level load is scaled time; Start set the scale to 1.
		if (Time.timeSinceLevelLoad > 30){
			
			Application.LoadLevel("dressing");
			
		}
		
	}

	public virtual void Main() {}

}
