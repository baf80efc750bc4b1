/*
 * Runs a bike-riding scene driven by a decaying Time.timeScale. Each Update advances a face
 * animation counter and recomputes Doll.vital9 from the real seconds spent riding. It also scrolls
 * the background texture sideways while the riding clips play and lowers timeScale a little, while
 * button presses in OnGUI raise it again. When timeScale sinks below 0.3 without a press, the
 * actor moves from the riding clip to the pant clips. Once panting has begun and timeScale is
 * under 0.3 again, right-side hair cels and the temporary cels are cleared, Doll's actions are
 * reset to "rest" and the "dressing" level loads. The done button performs the same exit at once.
 */
using UnityEngine;
using System.Collections;

public class BikeScript : MonoBehaviour {
	public Composite c;
	public Doll d;
	public Utilities u;
	public GameObject bgImage;
	
	public int frameNumber;
	public float frameTimer;
	public float speed = 8;
	/// <summary>
	/// Scales real seconds into vital9 gain. With 48, each 6.25 seconds of duration adds 1, since
	/// 6.25 × 48 / 60 / 5 = 1.
	/// </summary>
	public int timeMultiplier = 48;
	
	public float startTime;
	
	public GameObject actor;
	public bool hasPushedButton;
	
	public float startedBikeToActionTime;
	public float startedBikeToActionTime2;
	public float startedBikeActionTime;
	public float startedBikeToPantTime;
	public float startedWalkActionTime;
	public float startedWalkToPantTime;
	public bool startedPant = false;	
	
	public float screenWidth;
	public float aspectRatio;
	
	public float duration;
	public float startingVital9;
	
	public GameObject background;
	
	/// <summary>
	/// Unity calls this after Update in each frame, so a hasPushedButton set here is still true
	/// when the next Update reads it. That Update then clears it at its end.
	/// </summary>
	void OnGUI () {
		u = new Utilities();
		
		GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
		if (GUI.Button(new Rect( Screen.width-u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128) ), "")) {
			Time.timeScale += 0.25f;
			hasPushedButton = true;
		}
		
		// The group is pinned to the right edge and widened by the skin's scrollbar width, so the
		// done button's x below is measured inside that strip.
		GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0 , u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth , Screen.height) );

		if ( GUI.Button( new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth/2, u.OffsetCoordinateByScaledHeight(604) , u.OffsetCoordinateByScaledHeight(64) , u.OffsetCoordinateByScaledHeight(64)) , Resources.Load("art_done_btn_tx") as Texture, new GUIStyle() ) ) {
			Time.timeScale = 1;
			
			ArrayList oldHairArray = new ArrayList() ;
			// Only the right-side hair keys are removed, as the automatic exit in Update does.
			foreach( object key in Doll.celHashtable.Keys ) {
				string keyString = key as string;
				if ( keyString.Contains( "rightSidehair" ) ) {
					oldHairArray.Add( keyString );
				}
			}
			foreach( object oldHair in oldHairArray ) {
				Doll.celHashtable.Remove( oldHair );
			}
			Doll.tempCelHashtable.Clear();
			Doll.action = "rest";
			Doll.nextAction = "rest";
			Application.LoadLevel("dressing");
		}
		GUI.EndGroup();
	}
	
	void Update () {
		d = new Doll();
		u = new Utilities();
		
		// A float division: a 1024x768 screen gives 1.33, and a portrait screen a ratio below 1.
		aspectRatio = (float)Screen.width / Screen.height;
		
		// Time.deltaTime already shrinks with timeScale, so dividing by timeScale gives about 24
		// face frames per real second at any speed. For example, at timeScale 0.5 a 1/60 s frame
		// has a deltaTime of 1/120, and 1/120 × 24 / 0.5 = 0.4.
		frameTimer += Time.deltaTime * 24 / Time.timeScale;	// default 24
		frameNumber = Mathf.FloorToInt(frameTimer);
		d.AnimateFace(frameNumber);
		
		/// New Vital 9 - Sex Drive
		Doll.vital9 = Mathf.FloorToInt( startingVital9 + (duration * timeMultiplier ) / 60 / 5 );
		
		if ( actor.animation.IsPlaying("ridingBike_to_action") ) {
			if ( startTime == 0 ) startTime = Time.realtimeSinceStartup ;
			if ( startedBikeToActionTime == 0 ) startedBikeToActionTime = Time.time;
			// The to_action clip gets 0.95 s of scaled time before the action clip is queued and
			// the background starts to move.
			if ( Time.time >= (startedBikeToActionTime + 0.95f ) ) {
				if ( startedBikeToActionTime2 == 0 ) startedBikeToActionTime2 = Time.time;
				actor.animation.CrossFadeQueued("ridingBike_action");
				
				// This uses scaled Time.time, so scrolling slows along with timeScale. Dividing by
				// aspectRatio means 5 s on a 1.33 screen gives an offset of 5 / 2.5 / 1.33 ≈ 1.5.
				var xvalueRide = ((Time.time - startedBikeToActionTime2) /2.5f) /aspectRatio;
				var tempVec2Ride = background.renderer.material.mainTextureOffset ;
				tempVec2Ride.x = xvalueRide;
				background.renderer.material.mainTextureOffset = tempVec2Ride;
				
				duration = Time.realtimeSinceStartup - startTime;
			}
			
		}
		
		if ( actor.animation.IsPlaying("ridingBike_action") ) {
			if ( startedBikeActionTime == 0 ) {
				startedBikeActionTime = Time.time;
				// Turning the stored start into an offset keeps the scroll continuous. For
				// example, with a start of 10 and action beginning at 12 it becomes -2, and at
				// time 13 the scroll uses 13 - 12 + 2 = 3, the same as 13 - 10.
				startedBikeToActionTime2 = startedBikeToActionTime2 - Time.time ;
			}
			duration = Time.realtimeSinceStartup - startTime;
			var xvalueRideA = ((Time.time - startedBikeActionTime - startedBikeToActionTime2 ) /2.5f) /aspectRatio;
			var tempVec2RideA = background.renderer.material.mainTextureOffset ;
			tempVec2RideA.x = xvalueRideA;
			background.renderer.material.mainTextureOffset = tempVec2RideA;

		}
		
		if ( ( hasPushedButton == false ) && ( Time.timeScale < 0.3f ) ) {
			if ( actor.animation.IsPlaying("ridingBike_action") ) {
				actor.animation["ridingBike_action"].wrapMode = WrapMode.Once;
				int frame = 0;
				// frame ends up taken from the last state with a nonzero normalizedTime.
				// Multiplying by 64 and taking mod 64 maps one loop to 0–63, so frame > 62 means
				// the final sixty-fourth of the cycle.
				foreach (AnimationState state in actor.animation) {
					if ( state.normalizedTime != 0 ) {
						frame = (Mathf.FloorToInt(state.normalizedTime*64)%64);
					}
				}
				
				if ( frame > 62 ) {
					actor.animation.Play("ridingBike_to_pant");
					actor.animation.PlayQueued("ridingBike_pant");
				}
			}
			
		}
		
		if ( actor.animation.IsPlaying("ridingBike_to_pant") ) {
				if ( startedBikeToPantTime == 0 ) startedBikeToPantTime = Time.time;
				// For the first 0.05 s the scroll keeps following the action-phase formula. After
				// that, timeScale gains 0.01 each frame, which works against the decay below.
				if ( Time.time < startedBikeToPantTime + 0.05f ) {
					var xvalueRideB = ((Time.time - startedBikeActionTime - startedBikeToActionTime2) /2.5f) /aspectRatio;
					var tempVec2RideB = background.renderer.material.mainTextureOffset ;
					tempVec2RideB.x = xvalueRideB;
					background.renderer.material.mainTextureOffset = tempVec2RideB;
					duration = Time.realtimeSinceStartup - startTime;
				}
				else Time.timeScale += 0.01f;
				
		}	
		
		if ( actor.animation.IsPlaying( "ridingBike_pant" ) && startedPant == false ) {
			startedPant = true;
			Doll.action = "pant";
			Doll.nextAction = "pant";
		}
		
		// Because deltaTime is scaled, timeScale loses about a tenth of itself per real second, so
		// it falls more slowly the lower it gets.
		Time.timeScale -= Time.deltaTime / 10;
		
		hasPushedButton = false;
		
		// This exit waits for panting to begin, so a drop below 0.3 during riding first triggers
		// the pant clips above instead.
		if ( Time.timeScale < 0.3f && startedPant == true ) {
			Time.timeScale = 1;
			ArrayList oldHairArray = new ArrayList() ;
			foreach( object key in Doll.celHashtable.Keys ) {
				string keyString = key as string;
				if ( keyString.Contains( "rightSidehair" ) ) {
					oldHairArray.Add( keyString );
				}
			}
			foreach( object oldHair in oldHairArray ) {
				Doll.celHashtable.Remove( oldHair );
			}
			Doll.tempCelHashtable.Clear();
			Doll.action = "rest";
			Doll.nextAction = "rest";
			Application.LoadLevel("dressing");
		}
		
		
	}
	
	// Use this for initialization
	void Main () {
		bgImage = GameObject.Find( "Background Image" );
		// Captured once, so vital9 in Update is always this starting value plus the ride's gain
		// rather than growing on itself.
		startingVital9 = Doll.vital9;
		background.renderer.material.mainTexture = Resources.Load( PlayerPrefs.GetString( "Background" ) ) as Texture;
		// Keys are the loaded level's name plus a suffix. For example, a level named L reads
		// "L_footLeft".
		GameObject.FindWithTag("footLeft").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footLeft"] as Texture;
		GameObject.FindWithTag("footRight").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footRight"] as Texture;
		GameObject.FindWithTag("handLeft").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_handLeft"] as Texture;
		GameObject.FindWithTag("handRight").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_handRight"] as Texture;
	}
}
