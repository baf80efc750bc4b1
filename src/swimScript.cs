/*
 * Runs the swimming minigame, using Time.timeScale as the swimmer's speed. The paddle button
 * raises the scale. Update lowers it every frame, switches between swim and pant animations at the
 * 1.5 threshold and ends the scene below 0.18. Elapsed real time drives the doll's vital9 value,
 * and frameTimer drives the face animation and the bobbing. Main copies the starting vital9 and
 * applies cached body-part textures.
 */
using UnityEngine;

public class SwimScript : MonoBehaviour {
	
	public Composite c;
	public Doll d;
	public Utilities u;
	
	public GameObject bgImage;
	
	public int frameNumber = 0;
	public float frameTimer = 0;
	public float speed = 8;
	
	/// <summary>
	/// Game minutes per real second. vital9 gains duration * 48 / 60 / 5, so 50 real seconds add 8.
	/// </summary>
	public int timeMultiplier = 48;
	
	/// <summary>
	/// Zero means not yet set. The first Update records the real time, which Time.timeScale does
	/// not affect.
	/// </summary>
	public float startTime = 0;
	
	public GameObject swimmer;
	
	public bool hasPaddled = false;
	
	public bool bobbingSwimmer = true;
	
	public float screenWidth;
	public float duration;
	
	public GameObject waveSwell;
	public GameObject waveSwell2;
	
	public float startingVital9;
	
	public GameObject background;
	
	public GameObject waveSwellCube;
	
	public virtual void OnGUI() {
			
		u = new Utilities();
		
		d = new Doll();
		
		GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
		
		if (GUI.Button(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty)){
			
			// Each press speeds the swim by 1. hasPaddled lets the next Update start the swim
			// animation.
			Time.timeScale += 1;
			
			hasPaddled = true;
			
		}
		
		GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth, Screen.height));
		
		if (GUI.Button(new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth / 2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), Resources.Load("art_done_btn_tx") as Texture, new GUIStyle())) {
			
			Time.timeScale = 1;
			
			Doll.action = "rest";
			Doll.nextAction = "rest";
			
			// Clears the per-level cel textures that Main reads, before leaving for the dressing
			// scene.
			Doll.tempCelHashtable.Clear();
			
			Application.LoadLevel("dressing");
			
		}
		
		GUI.EndGroup();
		
	}
	
	public virtual void Update() {
		
		Utilities u = new Utilities();	
		
		if (startTime == 0){
				
			startTime = Time.realtimeSinceStartup;
			
		}

		d = new Doll();

		// Uses the duration from the previous frame, because duration is updated further down. The
		// result is truncated to an integer.
		Doll.vital9 = (int)(startingVital9 + duration * timeMultiplier / 60 / 5);

		
		// deltaTime is already scaled by timeScale, so dividing by it gives 24 frames per real
		// second whatever the swim speed.
		frameTimer += Time.deltaTime * 24 / Time.timeScale;
		frameNumber = Mathf.FloorToInt(frameTimer);
		
		if (startTime != 0){
			
			duration = Time.realtimeSinceStartup - startTime;
			
		}
		
		// Without a paddle, once speed falls below 1.5 the swim loop blends to panting. The scale
		// gets a 0.5 boost and the doll's actions switch to pant.
		if (!hasPaddled  && !(Time.timeScale >= 1.5f) && swimmer.animation.IsPlaying("cs_swim_action")) {
			
			swimmer.animation.CrossFade("cs_swim_to_pant");
			swimmer.animation.CrossFadeQueued("cs_swim_pant");
			
			bobbingSwimmer = true;
			
			Time.timeScale += 0.5f;
			
			Doll.action = "pant";
			
			Doll.nextAction = "pant";
			
		}
		
		if (swimmer.animation.IsPlaying("cs_swim_to_pant")){
			
			Vector3 v = swimmer.transform.position;
			// Eases the swimmer toward z = -1 during the transition, with the step tied to the
			// clip length.
			v.z = Mathf.Lerp(swimmer.transform.position.z, -1, Time.deltaTime / 2 * swimmer.animation["cs_swim_to_pant"].length);
			swimmer.transform.position = v;
			
		}
		
		// A paddle that keeps speed at 1.5 or above restarts the swim loop if neither swim clip is
		// playing, adds 1.5 and stops bobbing.
		if (hasPaddled && !(Time.timeScale < 1.5f) && !swimmer.animation.IsPlaying("cs_swim_action") && !swimmer.animation.IsPlaying("cs_swim_to_action")) {
			
			swimmer.animation.CrossFade("cs_swim_to_action");
			swimmer.animation.CrossFadeQueued("cs_swim_action");
			
			Time.timeScale += 1.5f;
			
			hasPaddled = false;
			
			bobbingSwimmer = false;
			
			Doll.action = "rest";
			
			Doll.nextAction = "rest";
			
		}
		
		d.AnimateFace(frameNumber);
		
		// The floor texture scrolls one full repeat every 7.5 seconds of scaled time, and the
		// background every 8 seconds.
		float animateFloor = Time.time / 7.5f;
		
		Vector2 floorOffset = waveSwellCube.renderer.material.mainTextureOffset;
		floorOffset.x = animateFloor;
		waveSwellCube.renderer.material.mainTextureOffset = floorOffset;
		
		waveSwell2 = GameObject.Find("ui_quickselect_background_gt2");
		
		float newHeight = u.OffsetCoordinateByScaledHeight(200);
		
		Rect r = waveSwell2.guiTexture.pixelInset;
		r.height = newHeight;
		waveSwell2.guiTexture.pixelInset = r;
		
		float workAway = Time.time / 8;
		
		Vector2 backgroundOffset = background.renderer.material.mainTextureOffset;
		backgroundOffset.x = workAway;
		background.renderer.material.mainTextureOffset = backgroundOffset;
		
		// Because deltaTime is scaled, each real second drops the scale by about a third of its
		// current value, so it decays roughly exponentially. hasPaddled is cleared here so a press
		// affects only one Update.
		Time.timeScale -= Time.deltaTime / 3;
		hasPaddled = false;
		
		// Below 0.18 the swim ends: it logs game minutes, restores normal time and rest actions,
		// clears cached cels and returns to dressing.
		if (!(Time.timeScale >= .18f)) {
			
			print("Time (in 'minutes'): " + (duration * timeMultiplier / 60));
			
			Time.timeScale = 1;
			
			Doll.action = "rest";
			
			Doll.nextAction = "rest";
			
			Doll.tempCelHashtable.Clear();
			
			Application.LoadLevel("dressing");
			
		}

		if (bobbingSwimmer){
			
			int numBobs = 20;
			float speed = 0.5f;
			
			// A square wave over frameTimer: 20 * frameTimer modulo the screen height. With a
			// height of 768, one period is 38.4 frame units, or 1.6 real seconds: rising for half,
			// sinking for half.
			if (!(numBobs * frameTimer % Screen.height >= Screen.height / 2)) {
				
				Vector3 v = swimmer.transform.position;
				v.z += Time.deltaTime * speed;
				swimmer.transform.position = v;
				
			}
			
			else{
				
				Vector3 v = swimmer.transform.position;
				v.z -= Time.deltaTime  * speed;
				swimmer.transform.position = v;
				
			}
			
		}
		
		else{
			
			Vector3 v = swimmer.transform.position;
			// Without bobbing, each frame moves the swimmer a quarter of the way to z = -0.55.
			v.z = Mathf.Lerp(swimmer.transform.position.z, -0.55f, 0.25f);
			swimmer.transform.position = v;
			
		}
		
	}

	/// <summary>
	/// Records vital9 as the baseline for Update. Tagged body parts get textures looked up by scene
	/// name plus part name and material slot.
	/// </summary>
	public virtual void Main() {
		startingVital9 = Doll.vital9;
		GameObject.FindWithTag("torso").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_torso0"] as Texture;
		GameObject.FindWithTag("torso").renderer.materials[1].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_torso1"] as Texture;
		GameObject.FindWithTag("pelvis").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_pelvis"] as Texture;
		GameObject.FindWithTag("legUpperRight").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_legUpperRight0"] as Texture;
		GameObject.FindWithTag("legUpperRight").renderer.materials[1].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_legUpperRight1"] as Texture;
		GameObject.FindWithTag("legUpperLeft").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_legUpperLeft0"] as Texture;
		GameObject.FindWithTag("legUpperLeft").renderer.materials[1].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_legUpperLeft1"] as Texture;
		GameObject.FindWithTag("armUpperRight").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_armUpperRight"] as Texture;
		GameObject.FindWithTag("armUpperLeft").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_armUpperLeft"] as Texture;
	}

}
