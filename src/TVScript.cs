using System.Linq;

/// <summary>
/// TV screen: every imageRotationSpeed seconds it moves a random quickselect item's picture to a
/// random spot, and after 30 seconds it returns to "dressing".
/// </summary>
public class TVScript : UnityEngine.MonoBehaviour {
	
	public XMLLoad x = new XMLLoad();
	public Utilities u;
	
	public UnityEngine.GameObject tvScreen;
	public float timeSinceLastRotation;
	public float imageRotationSpeed = 2f;
	public int randomCategoryID;
	public int randomItemID;
	
	public UnityEngine.GameObject bgImage;
	
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	
	public virtual void Start() {
		
		UnityEngine.PlayerPrefs.SetString("Level", UnityEngine.Application.loadedLevelName);
		
		Doll d = new Doll();

		Doll.perspective = "back";
		
		d.CompositeBody();
		
		u = new Utilities();
		
		// The time scale is reset here because the swim scene can leave it changed.
		UnityEngine.Time.timeScale = 1;
		
		tvScreen = UnityEngine.GameObject.Find("ui_quickselect_background_gt");
		
		// Random.Range with int arguments excludes the maximum, so the IDs fall in 0..count-1. A
		// count of 0 returns 0.
		randomCategoryID = (int)UnityEngine.Random.Range(0, x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category"));
		randomItemID = (int)UnityEngine.Random.Range(0, x.GetTier5IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item"));
		
		tvScreen.guiTexture.texture = UnityEngine.Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item", randomItemID, "texturename", 0) as string, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
		
		// The picture is a square, with its side set by the smaller of the scaled height and
		// scaled width of 128.
		float hypotenuseLength = UnityEngine.Mathf.Min(u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledWidth(128));
		UnityEngine.Rect r;
		r = tvScreen.guiTexture.pixelInset;
		r.width = hypotenuseLength;
		tvScreen.guiTexture.pixelInset = r;
		
		float squareSideLength = tvScreen.guiTexture.pixelInset.width;
		r = tvScreen.guiTexture.pixelInset;
		r.height = squareSideLength;
		tvScreen.guiTexture.pixelInset = r;
		
		bgImage = UnityEngine.GameObject.Find("Background Image");
		
		// The movement bounds are screen-fraction offsets from the centre, scaled with the
		// background so the picture stays inside the TV art on the background.
		minX = 0.5f - 0.215f*bgImage.transform.localScale.x;
		maxX = 0.5f - 0.115f*bgImage.transform.localScale.x;
		minY = 0.5f + 0.015f*bgImage.transform.localScale.y;
		maxY = 0.5f + 0.100f*bgImage.transform.localScale.y;
		
	}

	public virtual void OnGUI() {
		
		u = new Utilities();
		
		UnityEngine.GUI.skin = UnityEngine.Resources.Load("ButtonGUISkin") as UnityEngine.GUISkin;
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty)){
			
			// Pushing the timer past the interval makes the next Update rotate right away.
			timeSinceLastRotation = imageRotationSpeed + 1;
			
		}
		
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width - u.OffsetCoordinateByScaledHeight(140) - UnityEngine.GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(140) + UnityEngine.GUI.skin.verticalScrollbar.fixedWidth, UnityEngine.Screen.height));
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(u.OffsetCoordinateByScaledHeight(50) + UnityEngine.GUI.skin.verticalScrollbar.fixedWidth / 2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), UnityEngine.Resources.Load("art_done_btn_tx") as UnityEngine.Texture, new UnityEngine.GUIStyle())) {
			
			UnityEngine.Application.LoadLevel("dressing");
			
		}
		
		UnityEngine.GUI.EndGroup();
		
	}
	
	public virtual void Update() {
		
		timeSinceLastRotation += UnityEngine.Time.deltaTime;
		
		if (timeSinceLastRotation > imageRotationSpeed){
			
			float newX;
			UnityEngine.Vector3 v;
			v = tvScreen.transform.position;
			v.x = newX = UnityEngine.Random.Range(minX, maxX);
			tvScreen.transform.position = v;
			
			float newY;
			v = tvScreen.transform.position;
			v.y = newY = UnityEngine.Random.Range(minY, maxY);
			tvScreen.transform.position = v;
			
			timeSinceLastRotation = 0;
			
			randomCategoryID = (int)UnityEngine.Random.Range(0, x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category"));
			randomItemID = (int)UnityEngine.Random.Range(0, x.GetTier5IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item"));
			
			// If a lookup or texture load fails, the exception is swallowed and the previous
			// picture stays on screen.
			try{
				
				tvScreen.guiTexture.texture = UnityEngine.Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", randomCategoryID, "item", randomItemID, "texturename", 0) as string, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
				
			}
			
			catch (System.Exception){}
			
		}
		
		if (UnityEngine.Time.timeSinceLevelLoad > 30){
			
			UnityEngine.Application.LoadLevel("dressing");
			
		}
		
	}

	public virtual void Main() {}

}
