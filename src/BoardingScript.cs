/*
 * Runs a skateboarding scene with the same time-scale loop as the bike scene. Presses in OnGUI
 * raise Time.timeScale, and each Update lowers it, updates Doll.vital9 from the real seconds spent
 * riding and scrolls the background while the action or pant-intro clip plays. When timeScale
 * drops below 0.3 without a press, the actor cross-fades into the pant clips. When it drops below
 * 0.25, Doll's actions return to "rest" and the "dressing" level loads.
 */
using UnityEngine;

public class BoardingScript : MonoBehaviour {
	public Composite c;
	public Doll d;
	public Utilities u;
	public GameObject bgImage;
	
	public int frameNumber;
	public float frameTimer;
	public float speed = 8;
	public int timeMultiplier = 48;
	
	public float startTime;
	
	public GameObject actor;
	public bool hasPushedButton;
	
	public float startedBoardActionTime;
	public float startedBoardActionTime2;
	public float startedBoardToPantTime;
	public float startedSkateActionTime;
	public float startedSkateActionTime2;
	public float startedWalkActionTime;
	public float startedWalkToPantTime;
	public bool startedPant = false;	
	
	public float screenWidth;
	public float aspectRatio;
	
	public float duration;
	
	public float startingVital9;
	
	public GameObject background;
	/// <summary>
	/// This is the background offset per scaled second, before the aspect-ratio division. For
	/// example, 4 s on a 1.33 screen gives 4 × 0.625 / 1.33 ≈ 1.88.
	/// </summary>
	public float scrollSpeed = 0.625f ;
	
	void OnGUI () {
		u = new Utilities();
		
		GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
		if (GUI.Button(new Rect( Screen.width-u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128) ), "")) {
			// Presses are ignored once the pant clip plays, so they cannot hold off the exit
			// during it.
			if ( !( actor.animation.IsPlaying("skateBoard_pant") ) ) {
				Time.timeScale += 0.15f;
				hasPushedButton = true;
			}
		}
		
		GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0 , u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth , Screen.height) );

		if ( GUI.Button( new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth/2, u.OffsetCoordinateByScaledHeight(604) , u.OffsetCoordinateByScaledHeight(64) , u.OffsetCoordinateByScaledHeight(64)) , Resources.Load("art_done_btn_tx") as Texture, new GUIStyle() ) ) {
			
			Time.timeScale = 1;
			Doll.action = "rest";
			Doll.nextAction = "rest";
			Doll.tempCelHashtable.Clear();
			Application.LoadLevel("dressing");
		}
		
		GUI.EndGroup();
	}
	
	void Update () {
		d = new Doll();
		u = new Utilities();
		
		/// New Vital 9 - Sex Drive
		Doll.vital9 = Mathf.FloorToInt( startingVital9 + (duration * timeMultiplier ) / 60 / 5 );
		
		aspectRatio = (float)Screen.width / Screen.height;
		
		frameTimer += Time.deltaTime * 24 / Time.timeScale;	// default 24
		frameNumber = Mathf.FloorToInt(frameTimer);
		d.AnimateFace(frameNumber);
		
		
		if ( actor.animation.IsPlaying("skateBoard_action") ) {
			if ( startedBoardActionTime == 0 ) startedBoardActionTime = Time.time;
			// Scrolling and the duration clock start 0.78 s of scaled time into the action clip.
			if ( Time.time > (startedBoardActionTime + 0.78f ) ) {
				if ( startedBoardActionTime2 == 0 ) startedBoardActionTime2 = Time.time;
				if ( startTime == 0 ) startTime = Time.realtimeSinceStartup ;
				
				var xvalue = ((Time.time - startedBoardActionTime2) * scrollSpeed) /aspectRatio;
				var tempVec2 = background.renderer.material.mainTextureOffset ;
				tempVec2.x = xvalue;
				background.renderer.material.mainTextureOffset = tempVec2;
				
				duration = Time.realtimeSinceStartup - startTime;
			}
			
		}
		
		if ( ( hasPushedButton == false ) && ( Time.timeScale < 0.3f ) ) {
			if ( actor.animation.IsPlaying("skateBoard_action") ) {
				// There is no frame check here. The cross-fade to the pant intro starts as soon as
				// timeScale drops under 0.3 in a frame without a press.
				actor.animation.CrossFade("skateBoard_to_pant");
				actor.animation.PlayQueued("skateBoard_pant");
			}
		}
		

		if ( actor.animation.IsPlaying("skateBoard_to_pant") ) {
			if ( startedBoardToPantTime == 0 ) startedBoardToPantTime = Time.time;
			// This uses the same start as the action phase, so the background keeps moving without
			// a jump.
			var xvalueA = ((Time.time - startedBoardActionTime2) * scrollSpeed) /aspectRatio;
			var tempVec2A = background.renderer.material.mainTextureOffset ;
			tempVec2A.x = xvalueA;
			background.renderer.material.mainTextureOffset = tempVec2A;
			
			duration = Time.realtimeSinceStartup - startTime;
		}
		
		if ( actor.animation.IsPlaying( "skateBoard_pant" ) && startedPant == false ) {
			startedPant = true;
			// The 0.2 boost lifts timeScale back above the 0.25 exit threshold, which gives the
			// pant clip time to play. For example, 0.29 becomes 0.49 and then decays again.
			Time.timeScale += 0.2f;
			Doll.action = "pant";
			Doll.nextAction = "pant";
		}
		
		// This removes about one eighteenth of timeScale per real second, slower than the bike
		// scene's tenth.
		Time.timeScale -= Time.deltaTime / 18;
		
		hasPushedButton = false;
		
		// This exit does not wait for panting. It fires whenever timeScale falls below 0.25.
		if ( Time.timeScale < 0.25f ) {
			Time.timeScale = 1;
			
			Doll.action = "rest";
			Doll.nextAction = "rest";
			Application.LoadLevel("dressing");
		}
	}
	
	// Use this for initialization
	void Main () {
		startingVital9 = Doll.vital9;
		background.renderer.material.mainTexture = Resources.Load( PlayerPrefs.GetString("Background") ) as Texture;
		// Reads the level-specific keys with a 0 suffix, such as "L_footLeft0", into each foot's
		// first material.
		GameObject.FindWithTag("footLeft").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footLeft0"] as Texture;
		GameObject.FindWithTag("footRight").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footRight0"] as Texture;
	}
}
