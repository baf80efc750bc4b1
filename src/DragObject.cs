/*
 * Makes a physics item draggable across a horizontal plane with the mouse or the first touch. When
 * it is released inside an "eating" trigger, it feeds the doll: it reads the item's food group and
 * properties from the shared XMLLoad.xmlHashtable, raises one Doll vital counter, shows the item's
 * texture and non-empty property strings through Television, and destroys itself. Main builds the
 * tier path used by every lookup from the object's name, split on '_', and loads the burst, UV
 * tiling and sound settings. OnMouseDown lifts the item and turns gravity off, FixedUpdate steers
 * it toward the pointer while canMove is set, and OnMouseUp restores the rigidbody. A release near
 * the press point instead steps a sprite-sheet frame with its sound, or turns a single-frame item.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[ System.Serializable ]
[ RequireComponent(typeof(Rigidbody)) ]
public class DragObject : MonoBehaviour
{
	//access Utilities Class for helpful functions
	public Utilities u = new Utilities() ;
	//access XMLLoad Class
	public XMLLoad x = new XMLLoad() ;
	//access Quickselect Class
	public QuickselectScrollDrawer q = new QuickselectScrollDrawer() ;
	//access Television class
	public Television televison = new Television() ;
	//access Doll class
	public Doll d = new Doll();
	//access Television class
	public Television television = new Television() ;
	//Audioclip array
	public  int soundActionNumber = 8 ;
	/// <summary>
	/// Indexed by currentFrame in UpdateSpell. A slot stays null when PopulateItemSoundActionArray
	/// finds an empty XML value for it.
	/// </summary>
	public  AudioClip[] soundActionArray ;
	//manual collision count
	public  int normalCollisionCount = 1;
	//public variables for XMLHashtable
	public string tier1Tag ;
	/// <summary>
	/// Path keys into XMLLoad.xmlHashtable, filled in Main. Tiers 1 to 3 are fixed, tiers 4 and 5
	/// are the category and item taken from the object name, and tier 6 names one property.
	/// </summary>
	public int tier1ID ;
	public string tier2Tag ;
	public int tier2ID ;
	public string tier3Tag ;
	public int tier3ID ;
	public string tier4Tag ;
	public string tier4Value ;
	public int tier4ID ;
	public string tier5Tag ;
	public string tier5Value ;
	public int tier5ID ;
	public string tier6Tag ;
	public int tier6ID ;
	//public variables for Burst
	public Array colorArray ;
	/// <summary>
	/// Read from the item's XML in Main. When burst is set, the frame equal to burstFrame triggers
	/// two UpdateSpell calls burstDelay seconds apart.
	/// </summary>
	public bool burst = false ;
	public int burstFrame ;
	public float burstDelay ;
	public bool dieOnLastFrame ;
	public bool loopFrames ;
	public Vector2 uvTile ;
	public int numberOfFrames ;
	public AudioClip soundCreate ;
	public AudioClip soundOnPress ;
	public AudioClip soundOnRelease ;
	/// <summary>
	/// Largest step per FixedUpdate, in world units. It is compared as sqrMoveLimit against the
	/// step's sqrMagnitude, so no square root is taken.
	/// </summary>
	public float moveLimit = 0.5f;
	/// <summary>
	/// Step length used instead while the item touches more than normalCollisionCount colliders.
	/// </summary>
	public float collisionMoveFactor = 0.01f ;
	/// <summary>
	/// Added to the height on press, and taken off again on release when gravity is off.
	/// </summary>
	public float addHeightWhenClicked = 0 ;
	public bool freezeRotationOnDrag = true;
	public Camera cam;
	//privates is very important
	private bool canMove ;
	/// <summary>
	/// yPos is the height the drag is pinned to. The two settings hold the rigidbody's own values
	/// so that OnMouseUp can restore them.
	/// </summary>
	private float yPos ;
	private bool gravitySetting ;
	private bool freezeRotationSetting ;
	private float sqrMoveLimit ;
	private int collisionCount = 0 ;
	private Rigidbody myRigidbody ;
	private Transform myTransform ;
	private Transform camTransform ;
	private object trashAreaScale ;
	private object trashAreaWidth ;
	private object trashAreaHeight ;
	private Vector3 screenSpace;
	private Vector3 mouseDownPosition ;
	/// <summary>
	/// Half-width, in screen pixels, of the box around the press point that counts as a tap rather
	/// than a drag.
	/// </summary>
	private int mouseMovementTreshold = 10;
	public Vector3 mousePos ;
	public bool multiframeObject ;
	/// <summary>
	/// Index of the next sprite frame. It also selects the entry in soundActionArray.
	/// </summary>
	private int currentFrame ;
	private Vector2 spriteSize ;
	private float uIndex ;
	private float vIndex ;
	public float audioVolume = 1;
	/// <summary>
	/// True until the first release, which it forces down the "moved" branch of OnMouseUp.
	/// </summary>
	private bool newSpell = true;
	public bool isColliding ;
	public DragObject ()
	{
		// Field initializers run before this body, so the array gets the initial value of
		// soundActionNumber, 8 slots.
		soundActionArray = new AudioClip[soundActionNumber] ;
	}
	//play a sound method, for soundClips
	public virtual void playSound (UnityEngine.AudioClip myClip)
	{
		// Setting a clip and calling Play on the one AudioSource replaces whatever it was playing.
		audio.volume = audioVolume; 
		audio.clip = myClip ;
		audio.Play ();
	}

	
	
	
	//get prefab info based on game object being clicked
	public virtual string GetPrefabInfo (object fieldID)
	{
		// Splits the object's name on '_' and returns the part at fieldID. For a name "a_b", 0
		// gives "a" and 1 gives "b". An index past the last part throws IndexOutOfRangeException.
		string g ;
		g = name ;
		string[] g2 ;
		g2 = g.Split(new char[]{'_'});
		return g2[System.Convert.ToInt32(fieldID)];
	}
	//populateItemSoundActionArray method
	public virtual void PopulateItemSoundActionArray (int tier4ID, int tier5ID, int soundActionNumber)
	{
		// Reads the keys soundaction0 to soundaction(n-1). A count larger than soundActionArray's
		// length throws once Count reaches that length.
		string Tier6ValueString ;
		string Tier6ValueValue ;
		for ( int Count =  0; Count < soundActionNumber; Count ++)
		{
			Tier6ValueString = "soundaction" + Count;
			Tier6ValueValue = x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,Tier6ValueString,tier6ID) as string;
			// Resources.Load returns null when no asset has that path, so the slot can still end
			// up null.
			if( Tier6ValueValue != string.Empty)
				soundActionArray[Count] = (Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,Tier6ValueString,tier6ID) as string,typeof(AudioClip)) as AudioClip);
		}
	}
	//Start() method
	public virtual void  Start ()
	{
		// Shows the tile at (uIndex, vIndex) and then moves one tile along u, or at a row's end to
		// the next row. With uvTile.x = 4, each step adds 0.25. This relies on uvTile and
		// spriteSize already being set by Main.
		if (multiframeObject==true)
		{
			Vector2 uvOffset = new Vector2(uIndex,vIndex) ;
			renderer.material.SetTextureOffset ("_MainTex",uvOffset) ;
			renderer.material.SetTextureScale("_MainTex",spriteSize);
		}
		currentFrame +=1;
		uIndex = currentFrame % uvTile.x / uvTile.x ;
		// Worked example with uvTile (4,2) and currentFrame 5: uIndex = 5 % 4 / 4 = 0.25, vIndex =
		// Floor(1.25) / 2 = 0.5. The division is float because uvTile.x is a float, which is why
		// Floor is needed.
		vIndex = Mathf.Floor(currentFrame / uvTile.x) / uvTile.y ;
		if (soundCreate != null)
			playSound (soundCreate) ;
		myRigidbody = rigidbody ;
		myTransform = transform ;
		// Turns the item 180 degrees about y once, when it starts.
		myTransform.rotation *= Quaternion.Euler(0, 180, 0);
		if (!cam)
			cam = Camera.main;
		camTransform = cam.transform ;
		sqrMoveLimit = moveLimit * moveLimit ;
		canMove = false ;
		// Start performs the same lift and gravity override as a press, but leaves canMove false.
		// The item therefore hangs still, without gravity, until its first release restores the
		// saved settings.
		myTransform.Translate (Vector3.up * addHeightWhenClicked);
		gravitySetting = myRigidbody.useGravity ;
		freezeRotationSetting = myRigidbody.freezeRotation ;
		myRigidbody.useGravity = false ;
		myRigidbody.freezeRotation = freezeRotationOnDrag ;
		yPos = myTransform.position.y ;
		screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		// Seeds the press point so that OnMouseUp always has a reference position to compare
		// against.
		mouseDownPosition = screenSpace ;
	}
	//OnMouseDown method
	public virtual void  OnMouseDown ()
	{
		QuickselectScrollDrawer.foodHasBeenTouched = true;
		// x and z are compared exactly with ==. Only an item still sitting precisely on the spawn
		// point asks Utilities to spawn from its XML path there, and the result is stored as
		// lastSpawnedObject.
		if(transform.position.x == QuickselectScrollDrawer.spawnWorldPoint.x)
		{
			if(transform.position.z == QuickselectScrollDrawer.spawnWorldPoint.z)
			{
				QuickselectScrollDrawer.lastSpawnedObject = u.CreateSpawnedObject(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				QuickselectScrollDrawer.spawnWorldPoint
				);
				
			}
		}
		if ((soundOnPress )!= null)
			playSound(soundOnPress) ;
		canMove = true ;
		// Each press raises the item. On release, y = yPos - addHeightWhenClicked, which returns
		// it to its height before the press.
		myTransform.Translate (Vector3.up * addHeightWhenClicked);
		// Settings still overridden since Start are not saved again, so OnMouseUp restores the
		// item's own.
		if (myRigidbody.useGravity) {
			gravitySetting = myRigidbody.useGravity ;
			freezeRotationSetting = myRigidbody.freezeRotation ;
		}
		myRigidbody.useGravity = false ;
		myRigidbody.freezeRotation = freezeRotationOnDrag ;
		// Captured after the lift, so the drag runs at the raised height.
		yPos = myTransform.position.y ;
		screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		mouseDownPosition = screenSpace ;
	}
	//OnMouseUp method
	public virtual IEnumerator OnMouseUp ()
	{
		//identify the object as food
		if(isColliding == true)
		{
			//classify the food into different types, for feeding dollbody
			string foodType ;
			// The tier-4 name is the category, and it selects which vital counter rises.
			foodType = x.GetNameFromTier4(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID
				);
			QuickselectScrollDrawer.foodgroup = foodType;
			QuickselectScrollDrawer.hasEaten = true;
			// bool.Parse accepts only "true" or "false" (any case, surrounding whitespace
			// ignored). It throws FormatException on other text and ArgumentNullException on null.
			QuickselectScrollDrawer.soy = bool.Parse(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"containssoy",
				tier6ID
				) as string);
			// True only when the item's tier-5 name is exactly "water".
			QuickselectScrollDrawer.water = "water" == x.GetNameFromTier5(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID);
			// Each listed category raises one counter, and any other category raises vital7.
			// Grains also raise vital8 when their wholegrain property is true.
			if(foodType == "fruits"){
				Doll.vital1 += 1;
			}else if(foodType == "veggies"){
				Doll.vital2 += 1;
			}else if(foodType == "grains"){
				Doll.vital3 += 1;
				QuickselectScrollDrawer.wholegrain = bool.Parse(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"wholegrain",
				tier6ID
				) as string);
				if(QuickselectScrollDrawer.wholegrain == true){
					Doll.vital8 += 1;
				}
			}else if(foodType == "proteins"){
				Doll.vital4 += 1;
			}else if(foodType == "dairy"){
				Doll.vital5 += 1;
			}else if(foodType == "beverages"){
				Doll.vital6 += 1;
			}else{
				Doll.vital7 += 1;
			}
			// Collects property2 through property7 in order, empty strings included, so that they
			// can be filtered below.
			Array property_array;
			property_array = new Array();
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property2",
				tier6ID
				) as object);
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property3",
				tier6ID
				) as object);
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property4",
				tier6ID
				) as object);
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property5",
				tier6ID
				) as object);
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property6",
				tier6ID
				) as object);
			property_array.Push(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"property7",
				tier6ID
				) as object);
			// Set before the message is sent, from the item's texturename property.
			Television.iconTexture = Resources.Load(x.GetValueFromTier6(
				XMLLoad.xmlHashtable, 
				tier1Tag, 
				tier1ID, 
				tier2Tag, 
				tier2ID, 
				tier3Tag, 
				tier3ID, 
				tier4Tag, 
				tier4ID, 
				tier5Tag, 
				tier5ID, 
				"texturename",
				tier6ID
				) as string,typeof(Texture2D)) as Texture2D;
			// Walks backwards, so RemoveAt never shifts an entry that has not yet been checked.
			int index = property_array.length - 1;
			while (index >= 0)
			{
				string propertyValue = property_array[index] as string;
				if( propertyValue.Length == 0)
					property_array.RemoveAt(index);
				index -= 1;
			}
			// Two or more strings go out as a string[] with a second argument of 1. A single
			// string uses the one-argument overload, and none sends no message.
			if(property_array.length > 1)
				television.NewMessage(property_array.ToBuiltin(typeof(string)) as string[], 1);
			else if(property_array.length == 1)
				television.NewMessage(property_array[0] as string);
			//assign nextAction
			Doll.nextAction = "chew";
			// Destroy takes effect after the current frame, so the restore and threshold code
			// below still runs for this release.
			Destroy(gameObject);
		}

		// Puts back the gravity and rotation settings saved on press, or those saved in Start.
		canMove = false ;
		myRigidbody.useGravity = gravitySetting ;
		myRigidbody.freezeRotation = freezeRotationSetting ;
		if (!myRigidbody.useGravity) {
			Vector3 myTransformPosition = myTransform.position;
			myTransformPosition.y = yPos - addHeightWhenClicked;
			myTransform.position = myTransformPosition;
		}
		//get the current screen space position of the object in world space, using the native Unity method, WorldToScreenPoint
		screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		//if the current screen space is greater than the screenposition on MouseDown, plus/minus the mouseMovementTreshold, then proceed with calculations for sounds and spells
		if (screenSpace.x > (mouseDownPosition.x + mouseMovementTreshold) || screenSpace.y > (mouseDownPosition.y + mouseMovementTreshold) || screenSpace.x < (mouseDownPosition.x - mouseMovementTreshold) || screenSpace.y < (mouseDownPosition.y - mouseMovementTreshold) ||newSpell ==true){
			if ((soundOnRelease )!= null)
				playSound(soundOnRelease) ;
			//the first time a spell hovers above the screenspace, it should be the first frame of the spell and it is important to set it to false after the first frame is checked
			if (newSpell == true)
				newSpell = false;
		}else if (screenSpace.x < (mouseDownPosition.x + mouseMovementTreshold) && screenSpace.y < (mouseDownPosition.y + mouseMovementTreshold) && screenSpace.x > (mouseDownPosition.x - mouseMovementTreshold) && screenSpace.y > (mouseDownPosition.y - mouseMovementTreshold)){
			if (multiframeObject == true)
			{
				if (currentFrame < numberOfFrames)
				{
					print ("the currentFrame is less than numberOfFrames");
					if (burst == true)
					{
						print ("This is a burst shape");
						// The second UpdateSpell after the wait shows the frame that follows
						// burstFrame and plays its sound.
						if (burstFrame == currentFrame)
						{
							print ("the burst frame and current frame match");
							UpdateSpell ();
							yield return new WaitForSeconds (burstDelay);
							UpdateSpell ();
						}else
						{
							print ("this is a burst shape, but not the burst frame");
							UpdateSpell ();
						}
					}else//if burst = false
						{
							print ("this is not a burst shape");
							UpdateSpell ();
						}
				}else if (currentFrame >= numberOfFrames)
				{
					// Past the last frame, the item is destroyed, is left as it is, or has its
					// frame counter set back to 0, in that order of precedence.
					if (dieOnLastFrame == true)
						Destroy (gameObject);
					else if (loopFrames == false)
						print ("loopFrames is false, not resetting currentFrame");
					else {
						currentFrame = 0;
						print ("dieOnLastFrame is false and loopFrames is true");
					}//if (dieOnLastFrame == true) else if(loopFrames == true) else.
				}//if (currentFrame < numberOfFrames) else if (currentFrame >= numberOfFrames).
			}else//if multiframeframeObject == true.
				{
					// A single-frame item turns 45 degrees about y on each tap.
					transform.Rotate (0, 45, 0);
				}
		}
	}
	//UpdateSpell method for animating the spell sprites
	public virtual void  UpdateSpell ()
	{
		// Shows the precomputed offset, plays the clip for this frame, then advances the counter.
		// currentFrame must stay below soundActionArray's length, 8 by default.
		Vector2 uvOffset = new Vector2(uIndex,vIndex);
		renderer.material.SetTextureOffset("_MainTex",uvOffset);
		renderer.material.SetTextureScale(
			"_MainTex",
			spriteSize
		);
		print("trying to play the sound Action " + currentFrame);
		playSound(soundActionArray[currentFrame]);
		currentFrame +=1;
		// Frames advance along u, and past a row's last frame into the next row along v.
		uIndex = currentFrame % uvTile.x / uvTile.x ;
		vIndex = Mathf.Floor(currentFrame / uvTile.x) / uvTile.y ;
	}
    //OnTriggerEnter method
    public virtual void  OnTriggerEnter ( Collider other){if (other.tag == "eating") isColliding = true;	}
	//OnTriggerExit
    public virtual void OnTriggerExit(Collider other){ isColliding = false; }
	
	//OnCollisionEnter method
	public virtual void  OnCollisionEnter ()
	{
		// Counts the colliders currently in contact. FixedUpdate compares this count with
		// normalCollisionCount.
		collisionCount += 1 ;
	}
	//OnCollisionExit method
	public virtual void  OnCollisionExit ()
	{
		collisionCount -= 1 ;
	}
	//Update() method
	public virtual void  Update ()
	{
		// Only the first touch is used. A ray of up to 100 units must hit this collider for a
		// touch beginning or ending to reach the mouse handlers.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (touch.phase == TouchPhase.Began && collider.Raycast(ray, out hit, 100))
				OnMouseDown();
			if (touch.phase == TouchPhase.Ended && collider.Raycast (ray, out hit, 100))
				StartCoroutine(OnMouseUp());
		}
	}
	//FixedUpdate method
	public virtual void  FixedUpdate ()
	{
		if (!canMove)
			return ;
		// Clears the velocities the physics engine built up and pins the height, so that only
		// MovePosition moves the item.
		myRigidbody.velocity = Vector3.zero ;
		myRigidbody.angularVelocity = Vector3.zero ;
		Vector3 myTransformPosition = myTransform.position;
		myTransformPosition.y = yPos;
		myTransform.position = myTransformPosition;

		if(Input.touchCount >0){
						mousePos = Input.touches[0].position;

				}else{
						mousePos = Input.mousePosition;
				}
		// The depth given is camera y minus item y, which equals the distance to the item's plane
		// when the camera looks straight down the y axis.
		Vector3 velocity = cam.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,camTransform.position.y-myTransform.position.y)) - myTransform.position ;
		velocity.y = 0 ;
		// Example with moveLimit 0.5: an offset of (3,0,4) has sqrMagnitude 25 > 0.25, so it
		// becomes (0.6,0,0.8) * 0.5 = (0.3,0,0.4). If collisionCount is 2 and normalCollisionCount
		// is 1, the step is cut to length 0.01.
		if (collisionCount > normalCollisionCount)
			velocity = velocity.normalized * collisionMoveFactor ;
		else if (velocity.sqrMagnitude > sqrMoveLimit)
			velocity = velocity.normalized * moveLimit ;
		myRigidbody.MovePosition (myRigidbody.position + velocity);
	}
	//Main() method
	public virtual void  Main ()
	{
		//use GetPrefabInfo above to establish values of tier4Value and tier5Value for hard coding
		tier1Tag = "xml" ;
		// The fixed path xml/ui/quickselect, each with index 0, leads to this item's category and
		// item entries.
		tier1ID = 0 ;
		tier2Tag = "ui" ;
		tier2ID = 0 ;
		tier3Tag = "quickselect" ;
		tier3ID = 0 ;
		tier4Tag = "category" ;
		// Name part 0 is the category value and part 1 is the item value. Both are then turned
		// into tier IDs.
		tier4Value = GetPrefabInfo(0) as string;
		tier4ID = x.GetTier4ID(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4Value) ;
		tier5Tag = "item" ;
		tier5Value = GetPrefabInfo(1) as string;
		tier5ID = x.GetTier5ID(XMLLoad.xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID,tier5Tag,tier5Value);
		tier6ID = 0 ;//tier 6 potentially will always be 0
		//establish the colorArray
		colorArray = u.GetItemColor(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID);
		//establish burst rules
		burst = bool.Parse(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"burst",tier6ID) as string);
		burstFrame = int.Parse(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"burstframe",tier6ID) as string);
		burstDelay = float.Parse(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"burstdelay",tier6ID) as string);
		dieOnLastFrame = bool.Parse(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"dieonlastframe",tier6ID) as string);
		loopFrames = bool.Parse(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"loopframes",tier6ID) as string);
		uvTile = u.GetItemUVTile(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID);
		// (4,2) tiles give 8 frames. Further on, spriteSize is the reciprocal, (0.25, 0.5), and
		// multiframeObject is set for more than one frame.
		numberOfFrames = (int)(uvTile.x * uvTile.y);
		//assign soundeffects from XML to Audioclip, if any exist!
		{
			// Each sound is loaded only when its XML value is non-empty, and the lookup is made a
			// second time for the load.
			if ((x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundcreate",tier6ID) as string) != string.Empty)
				soundCreate = (Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundcreate",tier6ID) as string,typeof(AudioClip)) as AudioClip);
			if ((x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundonpress",tier6ID) as string) != string.Empty)
				soundOnPress = (Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundonpress",tier6ID) as string,typeof(AudioClip)) as AudioClip);
			if ((x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundonrelease",tier6ID) as string) != string.Empty)
				soundOnRelease = (Resources.Load(x.GetValueFromTier6(XMLLoad.xmlHashtable,tier1Tag,tier1ID,tier2Tag,tier2ID,tier3Tag,tier3ID,tier4Tag,tier4ID,tier5Tag,tier5ID,"soundonrelease",tier6ID) as string,typeof(AudioClip)) as AudioClip);
			// Passes the field soundActionNumber, so the loop stays within the array sized in the
			// constructor.
			PopulateItemSoundActionArray(tier4ID, tier5ID, soundActionNumber);
		}
		//if the item has more than 1 frame, bool true else bool false
		if(numberOfFrames > 1)
			multiframeObject = true;
		else
			multiframeObject = false;
		//scale sprites to appropriate screen size. for animation we need the size, and then we need the offset
		spriteSize = new Vector2((1.0f/uvTile.x),(1.0f /uvTile.y)) ;
	}
}
