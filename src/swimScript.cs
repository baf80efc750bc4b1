/// <summary>
/// Swimming mini-game: each tap raises Time.timeScale, which drains back down over time, and the
/// game returns to "dressing" when the speed drops below 0.18.
/// </summary>
public class SwimScript : UnityEngine.MonoBehaviour {
	
	public Composite c;
	public Doll d;
	public Utilities u;
	
	public UnityEngine.GameObject bgImage;
	
	public int frameNumber = 0;
	public float frameTimer = 0;
	public float speed = 8;
	
	public int timeMultiplier = 48;
	
	public float startTime = 0;
	
	public UnityEngine.GameObject swimmer;
	
	public bool hasPaddled = false;
	
	public bool bobbingSwimmer = true;
	
	public float screenWidth;
	public float duration;
	
	public UnityEngine.GameObject waveSwell;
	public UnityEngine.GameObject waveSwell2;
	
	public float startingVital9;
	
	public UnityEngine.GameObject background;
	
	public UnityEngine.GameObject waveSwellCube;
	
	public virtual void OnGUI() {
			
		u = new Utilities();
		
		d = new Doll();
		
		UnityEngine.GUI.skin = UnityEngine.Resources.Load("ButtonGUISkin") as UnityEngine.GUISkin;
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty)){
			
			// A tap adds 1 to the global time scale. This change carries into every scene, so each
			// exit resets it to 1.
			UnityEngine.Time.timeScale += 1;
			
			hasPaddled = true;
			
		}
		
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width - u.OffsetCoordinateByScaledHeight(140) - UnityEngine.GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(140) + UnityEngine.GUI.skin.verticalScrollbar.fixedWidth, UnityEngine.Screen.height));
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(u.OffsetCoordinateByScaledHeight(50) + UnityEngine.GUI.skin.verticalScrollbar.fixedWidth / 2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), UnityEngine.Resources.Load("art_done_btn_tx") as UnityEngine.Texture, new UnityEngine.GUIStyle())) {
			
			UnityEngine.Time.timeScale = 1;
			
			Doll.action = "rest";
			Doll.nextAction = "rest";
			
			// The temporary cel cache is cleared before leaving, and the timeout exit below does
			// the same.
			Doll.tempCelHashtable.Clear();
			
			UnityEngine.Application.LoadLevel("dressing");
			
		}
		
		UnityEngine.GUI.EndGroup();
		
	}
	
	public virtual void Update() {
		
		Utilities u = new Utilities();	
		
		// startTime is set on the first Update. Duration uses real time, so it isn't affected by
		// timeScale.
		if (startTime == 0){
				
			startTime = UnityEngine.Time.realtimeSinceStartup;
			
		}

		d = new Doll();

		// vital9 increases with real play time times timeMultiplier. For example, 10 s * 48 / 60 /
		// 5 = 1.6, which adds 1 after truncation.
		Doll.vital9 = (int)(startingVital9 + duration * timeMultiplier / 60 / 5);

		
		// Dividing by timeScale keeps the face animation at about 24 frames per real second,
		// whatever the swim speed.
		frameTimer += UnityEngine.Time.deltaTime * 24 / UnityEngine.Time.timeScale;
		frameNumber = (int)UnityEngine.Mathf.FloorToInt(frameTimer);
		
		if (startTime != 0){
			
			duration = UnityEngine.Time.realtimeSinceStartup - startTime;
			
		}
		
		// When the speed drops under 1.5 during the swim stroke, the swimmer switches to panting
		// and gets a 0.5 boost, which keeps it from stopping at once.
		if (!hasPaddled  && !(UnityEngine.Time.timeScale >= 1.5f) && swimmer.animation.IsPlaying("cs_swim_action")) {
			
			swimmer.animation.CrossFade("cs_swim_to_pant");
			swimmer.animation.CrossFadeQueued("cs_swim_pant");
			
			bobbingSwimmer = true;
			
			UnityEngine.Time.timeScale += 0.5f;
			
			Doll.action = "pant";
			
			Doll.nextAction = "pant";
			
		}
		
		if (swimmer.animation.IsPlaying("cs_swim_to_pant")){
			
			float z;
			UnityEngine.Vector3 v;
			v = swimmer.transform.position;
			// During the transition, the swimmer eases toward z = -1, the panting depth.
			v.z = z = UnityEngine.Mathf.Lerp(swimmer.transform.position.z, -1, UnityEngine.Time.deltaTime / 2 * swimmer.animation["cs_swim_to_pant"].length);
			swimmer.transform.position = v;
			
		}
		
		// A tap while already fast restarts the stroke animation and adds another 1.5 to the
		// speed.
		if (hasPaddled && !(UnityEngine.Time.timeScale < 1.5f) && !swimmer.animation.IsPlaying("cs_swim_action") && !swimmer.animation.IsPlaying("cs_swim_to_action")) {
			
			swimmer.animation.CrossFade("cs_swim_to_action");
			swimmer.animation.CrossFadeQueued("cs_swim_action");
			
			UnityEngine.Time.timeScale += 1.5f;
			
			hasPaddled = false;
			
			bobbingSwimmer = false;
			
			Doll.action = "rest";
			
			Doll.nextAction = "rest";
			
		}
		
		d.AnimateFace(frameNumber);
		
		float animateFloor;
		
		animateFloor = UnityEngine.Time.time / 7.5f;
		
		UnityEngine.Vector2 floorOffset;
		floorOffset = waveSwellCube.renderer.material.mainTextureOffset;
		floorOffset.x = animateFloor;
		waveSwellCube.renderer.material.mainTextureOffset = floorOffset;
		
		waveSwell2 = UnityEngine.GameObject.Find("ui_quickselect_background_gt2");
		
		float newHeight = u.OffsetCoordinateByScaledHeight(200);
		
		UnityEngine.Rect r;
		r = waveSwell2.guiTexture.pixelInset;
		r.height = newHeight;
		waveSwell2.guiTexture.pixelInset = r;
		
		float workAway = UnityEngine.Time.time / 8;
		
		UnityEngine.Vector2 backgroundOffset;
		backgroundOffset = background.renderer.material.mainTextureOffset;
		backgroundOffset.x = workAway;
		background.renderer.material.mainTextureOffset = backgroundOffset;
		
		// The speed decays by one third per scaled second. hasPaddled is cleared every frame, so a
		// tap counts only on the frame after it.
		UnityEngine.Time.timeScale -= UnityEngine.Time.deltaTime / 3;
		hasPaddled = false;
		
		if (!(UnityEngine.Time.timeScale >= .18f)) {
			
			UnityEngine.MonoBehaviour.print("Time (in 'minutes'): " + (duration * timeMultiplier / 60));
			
			UnityEngine.Time.timeScale = 1;
			
			Doll.action = "rest";
			
			Doll.nextAction = "rest";
			
			Doll.tempCelHashtable.Clear();
			
			UnityEngine.Application.LoadLevel("dressing");
			
		}

		if (bobbingSwimmer){
			
			int numBobs = 20;
			float speed = 0.5f;
			
			// The bob direction flips every half-cycle of 20*frameTimer modulo the screen height.
			// The period depends on the screen height.
			if (!(numBobs * frameTimer % UnityEngine.Screen.height >= UnityEngine.Screen.height / 2)) {
				
				float z = swimmer.transform.position.z;
				UnityEngine.Vector3 v;
				v = swimmer.transform.position;
				v.z = z += UnityEngine.Time.deltaTime * speed;
				swimmer.transform.position = v;
				
			}
			
			else{
				
				float z = swimmer.transform.position.z;
				UnityEngine.Vector3 v;
				v = swimmer.transform.position;
				v.z = z -= UnityEngine.Time.deltaTime  * speed;
				swimmer.transform.position = v;
				
			}
			
		}
		
		else{
			
			float z;
			UnityEngine.Vector3 v;
			v = swimmer.transform.position;
			// When not bobbing, the swimmer moves 25% of the way toward z = -0.55 each frame, so
			// the easing depends on frame rate.
			v.z = z = UnityEngine.Mathf.Lerp(swimmer.transform.position.z, -0.55f, 0.25f);
			swimmer.transform.position = v;
			
		}
		
	}

	public virtual void Main() {
		startingVital9 = Doll.vital9;
		UnityEngine.GameObject.FindWithTag("torso").renderer.materials[0].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_torso0"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("torso").renderer.materials[1].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_torso1"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("pelvis").renderer.material.mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_pelvis"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("legUpperRight").renderer.materials[0].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_legUpperRight0"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("legUpperRight").renderer.materials[1].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_legUpperRight1"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("legUpperLeft").renderer.materials[0].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_legUpperLeft0"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("legUpperLeft").renderer.materials[1].mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_legUpperLeft1"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("armUpperRight").renderer.material.mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_armUpperRight"] as UnityEngine.Texture;
		UnityEngine.GameObject.FindWithTag("armUpperLeft").renderer.material.mainTexture = Doll.tempCelHashtable[UnityEngine.Application.loadedLevelName + "_armUpperLeft"] as UnityEngine.Texture;
	}

}
