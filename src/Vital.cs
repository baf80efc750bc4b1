/*
 * Draws nine horizontal bars whose widths follow the static vital1 to vital9 counters on Doll,
 * each paired with a gray backdrop bar marking a target length. Awake keeps the bars and their
 * labels alive across scene loads. It picks a font size from screen height and stacks the rows by
 * pixel offsets. When no object named vital9Max exists yet, it also clones each bar into a named
 * backdrop whose width comes from serving counts in the uiInit XML. Start looks those backdrops up
 * by name, so a later instance reuses the existing ones. Update resizes every bar each frame and,
 * for the first seven, stretches a darker backdrop to show a count past its target.
 */
using UnityEngine;

[System.Serializable]
public class Vital : MonoBehaviour
{
	public Doll d = new Doll();
	/// <summary>
	/// Used here for its height-based scaling when Awake picks the label font size.
	/// </summary>
	public Utilities u = new Utilities();	
	public XMLLoad x = new XMLLoad();
	/// <summary>
	/// Width in localScale.x per unit of count, shared by bars and backdrops so both use one scale:
	/// a count of 4 gives 0.2.
	/// </summary>
	public float xScale = 0.05f;
	
    /// <summary>
    /// Bars 1 to 7 each have a Tier4ID (the index of the bar's category entry under
    /// xml/ui/quickselect), a Max backdrop clone and a static MaxLength target. The lengths are
    /// static so that a later instance, which skips the XML read, still sees the values the first
    /// instance set.
    /// </summary>
    public GameObject vital1;
	public int vital1Tier4ID;
	public GameObject vital1Max;
	public static int vital1MaxLength;
    public GameObject vital2;
	public int vital2Tier4ID;
	public GameObject vital2Max;
	public static int vital2MaxLength;
    public GameObject vital3;
	public int vital3Tier4ID;
	public GameObject vital3Max;
	public static int vital3MaxLength;
    public GameObject vital4;
	public int vital4Tier4ID;
	public GameObject vital4Max;
	public static int vital4MaxLength;
    public GameObject vital5;
	public int vital5Tier4ID;
	public GameObject vital5Max;
	public static int vital5MaxLength;
    public GameObject vital6;
	public int vital6Tier4ID;
	public GameObject vital6Max;
	public static int vital6MaxLength;
    public GameObject vital7;
	public int vital7Tier4ID;
	public GameObject vital7Max;
	public static int vital7MaxLength;
    /// <summary>
    /// Bar 8 has no Tier4ID, because its target is derived from bar 3's target rather than read
    /// from the XML.
    /// </summary>
    public GameObject vital8;
	public GameObject vital8Max;
	public static int vital8MaxLength;
    public GameObject vital9;
	public GameObject vital9Max;
	/// <summary>
	/// Bar 9's target is fixed at 12 here and is not read from the XML.
	/// </summary>
	public static int vital9MaxLength = 12;
	
	/// <summary>
	/// localPosition returns a Vector3 struct value, so the copy is changed and written back;
	/// assigning target.localPosition.z directly does not compile.
	/// </summary>
	private static void SetLocalPositionZ(Transform target, float z)
	{
		Vector3 position = target.localPosition;
		position.z = z;
		target.localPosition = position;
	}
	
	/// <summary>
	/// Same copy, change and write-back pattern as SetLocalPositionZ, applied to localScale.x,
	/// which sets a bar's width.
	/// </summary>
	private static void SetLocalScaleX(Transform target, float xValue)
	{
		Vector3 scale = target.localScale;
		scale.x = xValue;
		target.localScale = scale;
	}
	
	public virtual void Awake()
	{
		// Passing the component keeps its whole GameObject across scene loads, so Update keeps
		// driving the bars after a scene change.
		DontDestroyOnLoad(this);
		var xl = new XMLLoad();
		// The parsed XML table is cached in a static field, so only an Awake that finds it null
		// reads uiInit; later instances reuse the cached table.
		if(XMLLoad.xmlHashtable==null)XMLLoad.xmlHashtable = xl.ReadXMLIntoHashTable("uiInit");
	
		// Each bar is found by its exact scene name; GameObject.Find returns null for a missing or
		// inactive object, and the guiTexture accesses below would then throw.
		vital1 = GameObject.Find("Vital1 - Fruit");
		DontDestroyOnLoad(vital1);
	
		vital2 = GameObject.Find("Vital2 - Vegetable");
		DontDestroyOnLoad(vital2);
	
		vital3 = GameObject.Find("Vital3 - Grain");
		DontDestroyOnLoad(vital3);
	
		vital4 = GameObject.Find("Vital4 - Protein");
		DontDestroyOnLoad(vital4);
	
		vital5 = GameObject.Find("Vital5 - Dairy");
		DontDestroyOnLoad(vital5);
	
		vital6 = GameObject.Find("Vital6 - Water");
		DontDestroyOnLoad(vital6);
	
		vital7 = GameObject.Find("Vital7 - Sometimes Foods");
		DontDestroyOnLoad(vital7);
	
		vital8 = GameObject.Find("Vital8 - Whole Grain");
		DontDestroyOnLoad(vital8);
	
		vital9 = GameObject.Find("Vital9 - Physical Activity");
		DontDestroyOnLoad(vital9);
		
		// The font size is the average of 12 and the height-scaled 12, floored and clamped to
		// 8..13. For example, a scaled value of 14 gives 13, while a scaled value of 2 gives 7,
		// which is raised to 8.
		var vitalScale = Mathf.Max(8,Mathf.Min(13,Mathf.FloorToInt((12+u.OffsetCoordinateByScaledHeight(12))/2)));
		// For example, a size of 11 loads the resource Fonts/LAOUI_11; all nine labels share this
		// font.
		var fontPath = "Fonts/LAOUI_"+vitalScale;
		
		var vital1Label = GameObject.Find("Vital1 - Fruit Label");
		DontDestroyOnLoad(vital1Label);
		vital1Label.guiText.font = Resources.Load(fontPath) as Font;
		// Labels are set to black through their material color; each label below gets the same
		// font and color.
		vital1Label.guiText.material.color = Color.black;
		
	   var vital2Label = GameObject.Find("Vital2 - Vegetable Label");
		DontDestroyOnLoad(vital2Label);
		vital2Label.guiText.font = Resources.Load(fontPath) as Font;
		vital2Label.guiText.material.color = Color.black;
		
	   var vital3Label = GameObject.Find("Vital3 - Grain Label");
		DontDestroyOnLoad(vital3Label);
		vital3Label.guiText.font = Resources.Load(fontPath) as Font;
		vital3Label.guiText.material.color = Color.black;
		
	   var vital4Label = GameObject.Find("Vital4 - Protein Label");
		DontDestroyOnLoad(vital4Label);
		vital4Label.guiText.font = Resources.Load(fontPath) as Font;
		vital4Label.guiText.material.color = Color.black;
		
	   var vital5Label = GameObject.Find("Vital5 - Dairy Label");
		DontDestroyOnLoad(vital5Label);
		vital5Label.guiText.font = Resources.Load(fontPath) as Font;
		vital5Label.guiText.material.color = Color.black;
		
	   var vital6Label = GameObject.Find("Vital6 - Water Label");
		DontDestroyOnLoad(vital6Label);
		vital6Label.guiText.font = Resources.Load(fontPath) as Font;
		vital6Label.guiText.material.color = Color.black;
		
	   var vital7Label = GameObject.Find("Vital7 - Sometimes Foods Label");
		DontDestroyOnLoad(vital7Label);
		vital7Label.guiText.font = Resources.Load(fontPath) as Font;
		vital7Label.guiText.material.color = Color.black;
		
	   var vital8Label = GameObject.Find("Vital8 - Whole Grain Label");
		DontDestroyOnLoad(vital8Label);
		vital8Label.guiText.font = Resources.Load(fontPath) as Font;
		vital8Label.guiText.material.color = Color.black;
		
	   var vital9Label = GameObject.Find("Vital9 - Physical Activity Label");
		DontDestroyOnLoad(vital9Label);
		vital9Label.guiText.font = Resources.Load(fontPath) as Font;
		vital9Label.guiText.material.color = Color.black;
		// Size 8 leaves every bar and label at the layout already set in the scene.
		if(vitalScale==8)
		{
		}
		else if(vitalScale==9)
		{
			// Rows stack upward from bar 9 at offset 0, in the order 9, 7, 6, 5, 4, 8, 3, 2, 1, so
			// the whole-grain bar sits between protein and grain. Each row is one row height above
			// the previous one; here the height is 12, so bar 1 lands at 8 × 12 = 96. Bar 9's
			// label gets no offset and keeps its scene position.
			vital9.guiTexture.pixelInset = new Rect(0,0,0,12);
			vital7.guiTexture.pixelInset = new Rect(0,12,0,12);
			vital7Label.guiText.pixelOffset = new Vector2(0,12);
			vital6.guiTexture.pixelInset = new Rect(0,24,0,12);
			vital6Label.guiText.pixelOffset = new Vector2(0,24);
			vital5.guiTexture.pixelInset = new Rect(0,36,0,12);
			vital5Label.guiText.pixelOffset = new Vector2(0,36);
			vital4.guiTexture.pixelInset = new Rect(0,48,0,12);
			vital4Label.guiText.pixelOffset = new Vector2(0,48);
			vital8.guiTexture.pixelInset = new Rect(0,60,0,12);
			vital8Label.guiText.pixelOffset = new Vector2(0,60);
			vital3.guiTexture.pixelInset = new Rect(0,72,0,12);
			vital3Label.guiText.pixelOffset = new Vector2(0,72);
			vital2.guiTexture.pixelInset = new Rect(0,84,0,12);
			vital2Label.guiText.pixelOffset = new Vector2(0,84);
			vital1.guiTexture.pixelInset = new Rect(0,96,0,12);
			vital1Label.guiText.pixelOffset = new Vector2(0,96);
		}
		else if(vitalScale==10)
		{
			// Same stacking with a 13-pixel row, so bar 1 lands at 8 × 13 = 104.
			vital9.guiTexture.pixelInset = new Rect(0,0,0,13);
			vital7.guiTexture.pixelInset = new Rect(0,13,0,13);
			vital7Label.guiText.pixelOffset = new Vector2(0,13);
			vital6.guiTexture.pixelInset = new Rect(0,26,0,13);
			vital6Label.guiText.pixelOffset = new Vector2(0,26);
			vital5.guiTexture.pixelInset = new Rect(0,39,0,13);
			vital5Label.guiText.pixelOffset = new Vector2(0,39);
			vital4.guiTexture.pixelInset = new Rect(0,52,0,13);
			vital4Label.guiText.pixelOffset = new Vector2(0,52);
			vital8.guiTexture.pixelInset = new Rect(0,65,0,13);
			vital8Label.guiText.pixelOffset = new Vector2(0,65);
			vital3.guiTexture.pixelInset = new Rect(0,78,0,13);
			vital3Label.guiText.pixelOffset = new Vector2(0,78);
			vital2.guiTexture.pixelInset = new Rect(0,91,0,13);
			vital2Label.guiText.pixelOffset = new Vector2(0,91);
			vital1.guiTexture.pixelInset = new Rect(0,104,0,13);
			vital1Label.guiText.pixelOffset = new Vector2(0,104);
		
		}
		else if(vitalScale==11)
		{
			// Same stacking with a 15-pixel row; bar 1 lands at 120.
			vital9.guiTexture.pixelInset = new Rect(0,0,0,15);
			vital7.guiTexture.pixelInset = new Rect(0,15,0,15);
			vital7Label.guiText.pixelOffset = new Vector2(0,15);
			vital6.guiTexture.pixelInset = new Rect(0,30,0,15);
			vital6Label.guiText.pixelOffset = new Vector2(0,30);
			vital5.guiTexture.pixelInset = new Rect(0,45,0,15);
			vital5Label.guiText.pixelOffset = new Vector2(0,45);
			vital4.guiTexture.pixelInset = new Rect(0,60,0,15);
			vital4Label.guiText.pixelOffset = new Vector2(0,60);
			vital8.guiTexture.pixelInset = new Rect(0,75,0,15);
			vital8Label.guiText.pixelOffset = new Vector2(0,75);
			vital3.guiTexture.pixelInset = new Rect(0,90,0,15);
			vital3Label.guiText.pixelOffset = new Vector2(0,90);
			vital2.guiTexture.pixelInset = new Rect(0,105,0,15);
			vital2Label.guiText.pixelOffset = new Vector2(0,105);
			vital1.guiTexture.pixelInset = new Rect(0,120,0,15);
			vital1Label.guiText.pixelOffset = new Vector2(0,120);
		
		}
		else if(vitalScale==12)
		{
			// Same stacking with a 16-pixel row; bar 1 lands at 128.
			vital9.guiTexture.pixelInset = new Rect(0,0,0,16);
			vital7.guiTexture.pixelInset = new Rect(0,16,0,16);
			vital7Label.guiText.pixelOffset = new Vector2(0,16);
			vital6.guiTexture.pixelInset = new Rect(0,32,0,16);
			vital6Label.guiText.pixelOffset = new Vector2(0,32);
			vital5.guiTexture.pixelInset = new Rect(0,48,0,16);
			vital5Label.guiText.pixelOffset = new Vector2(0,48);
			vital4.guiTexture.pixelInset = new Rect(0,64,0,16);
			vital4Label.guiText.pixelOffset = new Vector2(0,64);
			vital8.guiTexture.pixelInset = new Rect(0,80,0,16);
			vital8Label.guiText.pixelOffset = new Vector2(0,80);
			vital3.guiTexture.pixelInset = new Rect(0,96,0,16);
			vital3Label.guiText.pixelOffset = new Vector2(0,96);
			vital2.guiTexture.pixelInset = new Rect(0,112,0,16);
			vital2Label.guiText.pixelOffset = new Vector2(0,112);
			vital1.guiTexture.pixelInset = new Rect(0,128,0,16);
			vital1Label.guiText.pixelOffset = new Vector2(0,128);
		}
		else
		{
			// Because the size is clamped to 8..13 and 8 to 12 are matched above, this branch
			// handles only size 13, with a 17-pixel row and bar 1 at 136.
			vital9.guiTexture.pixelInset = new Rect(0,0,0,17);
			vital7.guiTexture.pixelInset = new Rect(0,17,0,17);
			vital7Label.guiText.pixelOffset = new Vector2(0,17);
			vital6.guiTexture.pixelInset = new Rect(0,34,0,17);
			vital6Label.guiText.pixelOffset = new Vector2(0,34);
			vital5.guiTexture.pixelInset = new Rect(0,51,0,17);
			vital5Label.guiText.pixelOffset = new Vector2(0,51);
			vital4.guiTexture.pixelInset = new Rect(0,68,0,17);
			vital4Label.guiText.pixelOffset = new Vector2(0,68);
			vital8.guiTexture.pixelInset = new Rect(0,85,0,17);
			vital8Label.guiText.pixelOffset = new Vector2(0,85);
			vital3.guiTexture.pixelInset = new Rect(0,102,0,17);
			vital3Label.guiText.pixelOffset = new Vector2(0,102);
			vital2.guiTexture.pixelInset = new Rect(0,119,0,17);
			vital2Label.guiText.pixelOffset = new Vector2(0,119);
			vital1.guiTexture.pixelInset = new Rect(0,136,0,17);
			vital1Label.guiText.pixelOffset = new Vector2(0,136);
		}
		// The backdrops are built only when no object named vital9Max exists. vital9Max is the
		// last one made, so its presence means an earlier Awake got through all nine, and those
		// persisted clones are kept rather than duplicated.
		if(!GameObject.Find("vital9Max"))
		{			
			// Looks up the category entry named fruits, then reads its foodgroupservings attribute
			// as a string. If the value is absent or not a string, the cast yields null; if it is
			// null or not numeric, int.Parse throws and Awake stops before the remaining backdrops
			// are made.
			vital1Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "fruits");
			vital1MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital1Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			// The clone starts at the bar's own position and rotation and also copies its pixel
			// inset, so it lines up with its row. The name set below is what Start and the
			// vital9Max guard search for.
			vital1Max = Instantiate(vital1, vital1.transform.position, vital1.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital1Max);
			vital1Max.name = "vital1Max";
			// Lowering z by 1 draws the backdrop behind its bar, so the bar shows on top of the
			// gray.
			SetLocalPositionZ(vital1Max.transform, vital1Max.transform.localPosition.z-1);
			// Backdrop width is the target times xScale; for example, 5 servings gives 0.25.
			SetLocalScaleX(vital1Max.transform, vital1MaxLength*xScale);
			// Mid-gray 0.25 is the normal backdrop color; Update switches it to the darker 0.125
			// while the count is over target.
			vital1Max.guiTexture.color = new Color(.25f,.25f,.25f);
			
			// Same steps as for bar 1, using the veggies category.
			vital2Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "veggies");
			vital2MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital2Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital2Max = Instantiate(vital2, vital2.transform.position, vital2.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital2Max);
			vital2Max.name = "vital2Max";
			SetLocalPositionZ(vital2Max.transform, vital2Max.transform.localPosition.z-1);
			SetLocalScaleX(vital2Max.transform, vital2MaxLength*xScale);
			vital2Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			// Same steps using the grains category; this target is also the base for bar 8 below,
			// so it must be read first.
			vital3Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "grains");
			vital3MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital3Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital3Max = Instantiate(vital3, vital3.transform.position, vital3.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital3Max);
			vital3Max.name = "vital3Max";
			SetLocalPositionZ(vital3Max.transform, vital3Max.transform.localPosition.z-1);
			SetLocalScaleX(vital3Max.transform, vital3MaxLength*xScale);
			vital3Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			
			// Same steps using the proteins category.
			vital4Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "proteins");
			vital4MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital4Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital4Max = Instantiate(vital4, vital4.transform.position, vital4.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital4Max);
			vital4Max.name = "vital4Max";
			SetLocalPositionZ(vital4Max.transform, vital4Max.transform.localPosition.z-1);
			SetLocalScaleX(vital4Max.transform, vital4MaxLength*xScale);
			vital4Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			// Same steps using the dairy category.
			vital5Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "dairy");
			vital5MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital5Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital5Max = Instantiate(vital5, vital5.transform.position, vital5.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital5Max);
			vital5Max.name = "vital5Max";
			SetLocalPositionZ(vital5Max.transform, vital5Max.transform.localPosition.z-1);
			SetLocalScaleX(vital5Max.transform, vital5MaxLength*xScale);
			vital5Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			
			// Same steps using the beverages category for bar 6.
			vital6Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "beverages");
			vital6MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital6Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital6Max = Instantiate(vital6, vital6.transform.position, vital6.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital6Max);
			vital6Max.name = "vital6Max";
			SetLocalPositionZ(vital6Max.transform, vital6Max.transform.localPosition.z-1);
			SetLocalScaleX(vital6Max.transform, vital6MaxLength*xScale);
			vital6Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			// Same steps using the sometimesFoods category.
			vital7Tier4ID = xl.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", "sometimesFoods");
			vital7MaxLength = int.Parse(xl.GetValueFromTier6(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "quickselect", 0, "category", vital7Tier4ID, "attributes", 0, "foodgroupservings", 0) as string);
			vital7Max = Instantiate(vital7, vital7.transform.position, vital7.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital7Max);
			vital7Max.name = "vital7Max";
			SetLocalPositionZ(vital7Max.transform, vital7Max.transform.localPosition.z-1);
			SetLocalScaleX(vital7Max.transform, vital7MaxLength*xScale);
			vital7Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			// Bar 8's target is half of bar 3's target, rounded up: 7 grains gives 4, and 6 gives
			// 3.
			vital8MaxLength = Mathf.CeilToInt((vital3MaxLength)*1f/2);
			vital8Max = Instantiate(vital8, vital8.transform.position, vital8.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital8Max);
			vital8Max.name = "vital8Max";
			SetLocalPositionZ(vital8Max.transform, vital8Max.transform.localPosition.z-1);
			SetLocalScaleX(vital8Max.transform, vital8MaxLength*xScale);
			vital8Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			
			// Bar 9's backdrop uses the fixed 12, giving a width of 0.6.
			vital9Max = Instantiate(vital9, vital9.transform.position, vital9.transform.rotation) as GameObject;
			DontDestroyOnLoad(vital9Max);
			vital9Max.name = "vital9Max";
			SetLocalPositionZ(vital9Max.transform, vital9Max.transform.localPosition.z-1);
			SetLocalScaleX(vital9Max.transform, vital9MaxLength*xScale);
			vital9Max.guiTexture.color = new Color(.25f,.25f,.25f);		
		}
	}
   	/// <summary>
   	/// A later instance skips backdrop creation in Awake, so its instance fields would otherwise
   	/// stay empty. Finding the persisted clones by name fills them in before Update uses them.
   	/// </summary>
   	public virtual void Start () 
	{
		vital1Max = GameObject.Find("vital1Max");
		vital2Max = GameObject.Find("vital2Max");
		vital3Max = GameObject.Find("vital3Max");
		vital4Max = GameObject.Find("vital4Max");
		vital5Max = GameObject.Find("vital5Max");
		vital6Max = GameObject.Find("vital6Max");
		vital7Max = GameObject.Find("vital7Max");
		vital8Max = GameObject.Find("vital8Max");
		vital9Max = GameObject.Find("vital9Max");
		
	}

	
	public virtual void Update ()
	{
		float curVal;
		float curMaxVal;
		// The counts are read from Doll on every frame, so the bars follow any change to them
		// without further calls.
		curVal = Doll.vital1*xScale;
		// Within the target, the bar shows the count and the backdrop shows the full target in
		// normal gray.
		if(curVal <= vital1MaxLength*xScale)
		{
			SetLocalScaleX(vital1.transform, curVal);
			vital1Max.guiTexture.color = new Color(.25f,.25f,.25f);
			curMaxVal = vital1MaxLength*xScale;
			SetLocalScaleX(vital1Max.transform, curMaxVal);
		}
		else
		{
			// Over the target, the bar is capped at the target and the darker backdrop stretches
			// to the actual count. For example, with a target of 4 and a count of 6, the bar is
			// 0.2 wide and the backdrop 0.3, so the extra 0.1 shows as a dark strip past the bar's
			// end.
			curMaxVal = vital1MaxLength*xScale;
			SetLocalScaleX(vital1.transform, curMaxVal);
			vital1Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital1Max.transform, curVal);
		}
		
		// Bars 2 to 7 repeat the same two cases, each with its own count and target.
		curVal = Doll.vital2*xScale;
		if(curVal <= vital2MaxLength*xScale)
		{
			SetLocalScaleX(vital2.transform, curVal);
			vital2Max.guiTexture.color = new Color(.25f,.25f,.25f);	
			curMaxVal = vital2MaxLength*xScale;
			SetLocalScaleX(vital2Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital2MaxLength*xScale;
			SetLocalScaleX(vital2.transform, curMaxVal);
			vital2Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital2Max.transform, curVal);
		}
		
		curVal = Doll.vital3*xScale;
		if(curVal <= vital3MaxLength*xScale)
		{
			SetLocalScaleX(vital3.transform, curVal);
			vital3Max.guiTexture.color = new Color(.25f,.25f,.25f);	
			curMaxVal = vital3MaxLength*xScale;
			SetLocalScaleX(vital3Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital3MaxLength*xScale;
			SetLocalScaleX(vital3.transform, curMaxVal);
			vital3Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital3Max.transform, curVal);
		}
		
		curVal = Doll.vital4*xScale;
		if(curVal <= vital4MaxLength*xScale)
		{
			SetLocalScaleX(vital4.transform, curVal);
			vital4Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			curMaxVal = vital4MaxLength*xScale;
			SetLocalScaleX(vital4Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital4MaxLength*xScale;
			SetLocalScaleX(vital4.transform, curMaxVal);
			vital4Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital4Max.transform, curVal);
		}
		
		curVal = Doll.vital5*xScale;
		if(curVal <= vital5MaxLength*xScale)
		{
			SetLocalScaleX(vital5.transform, curVal);
			vital5Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			curMaxVal = vital5MaxLength*xScale;
			SetLocalScaleX(vital5Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital5MaxLength*xScale;
			SetLocalScaleX(vital5.transform, curMaxVal);
			vital5Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital5Max.transform, curVal);
		}
		
		curVal = Doll.vital6*xScale;
		if(curVal <= vital6MaxLength*xScale)
		{
			SetLocalScaleX(vital6.transform, curVal);
			vital6Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			curMaxVal = vital6MaxLength*xScale;
			SetLocalScaleX(vital6Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital6MaxLength*xScale;
			SetLocalScaleX(vital6.transform, curMaxVal);
			vital6Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital6Max.transform, curVal);
		}
		
		curVal = Doll.vital7*xScale;
		if(curVal <= vital7MaxLength*xScale)
		{
			SetLocalScaleX(vital7.transform, curVal);
			vital7Max.guiTexture.color = new Color(.25f,.25f,.25f);		
			curMaxVal = vital7MaxLength*xScale;
			SetLocalScaleX(vital7Max.transform, curMaxVal);
		}
		else
		{
			curMaxVal = vital7MaxLength*xScale;
			SetLocalScaleX(vital7.transform, curMaxVal);
			vital7Max.guiTexture.color = new Color(.125f,.125f,.125f);		
			SetLocalScaleX(vital7Max.transform, curVal);
		}
		
		// Bar 8 is simply clamped to its target, with no overflow display; the backdrop color and
		// width are reset each frame.
		curVal = Doll.vital8*xScale;
		curVal = Mathf.Min(curVal,vital8MaxLength*xScale);
		SetLocalScaleX(vital8.transform, curVal);
		vital8Max.guiTexture.color = new Color(.25f,.25f,.25f);		
		curMaxVal = vital8MaxLength*xScale;
		SetLocalScaleX(vital8Max.transform, curMaxVal);
		
		// Bar 9 is clamped in the same way against the fixed 12: a count of 15 gives 0.75, cut to
		// 0.6.
		curVal = Doll.vital9*xScale;
		curVal = Mathf.Min(curVal,vital9MaxLength*xScale);
		SetLocalScaleX(vital9.transform, curVal);
		vital9Max.guiTexture.color = new Color(.25f,.25f,.25f);		
		curMaxVal = vital9MaxLength*xScale;
		SetLocalScaleX(vital9Max.transform, curMaxVal);
	}
}
