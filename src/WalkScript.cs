/*
 * Drives a walking scene: each frame it scrolls a background texture in step with the actor's walk
 * animations, slows game time a little, and returns to the "dressing" level once time nearly stops
 * or the done button is pressed. Taps on the top-right button add speed, and if speed stays low
 * through the end of a walk cycle the actor switches to panting, which gives a one-time speed
 * boost. Main sets the baseline vital and textures that Update relies on. The start-time fields
 * use zero to mean "not yet recorded", so each one is set on the first frame its animation plays.
 */
using UnityEngine;

[System.Serializable]

public class WalkScript : MonoBehaviour
{
	public Composite c;
	public Doll d;
	public Utilities u;
	public GameObject bgImage;
	/// <summary>
	/// frameTimer counts face-animation frames at about 24 per real second, and frameNumber is its
	/// floor.
	/// </summary>
	public int frameNumber;
	public float frameTimer;
	public float speed = 8;
	/// <summary>
	/// Converts real seconds of walking into vital9 gain in Update.
	/// </summary>
	public int timeMultiplier = 48;
	/// <summary>
	/// Real time when walk_to_action is first seen playing. Zero means not yet set.
	/// </summary>
	public float startTime = 0;
	public GameObject actor;
	public bool hasPushedButton;
	public bool bobbingSwimmer = true;
	public GameObject waveSwell;
	public GameObject waveSwell2;
	public float startedWalkToActionTime;
	/// <summary>
	/// After walk_action begins, this holds the first scroll time minus the walk_action start time,
	/// which is a negative value, so that the scroll continues without a jump.
	/// </summary>
	public float startedWalkToActionTime2;
	public float startedWalkActionTime;
	public float startedWalkToPantTime;
	public bool startedPant;
	public float screenWidth;
	public float aspectRatio;
	/// <summary>
	/// Real seconds since startTime. It is updated only on frames where the background scrolls.
	/// </summary>
	public float duration;
	/// <summary>
	/// Baseline for vital9, captured in Main.
	/// </summary>
	public float startingVital9;
	public GameObject background;
	
	public void OnGUI ()
	{
		d = new Doll ();
		GUI.skin = Resources.Load ("ButtonGUISkin") as GUISkin;
 
		// The button is always drawn, but a press counts only while walk_pant is not playing.
		// Unity calls OnGUI after Update in a frame, so the flag is read by the next Update, which
		// then clears it.
		if (GUI.Button (new Rect (Screen.width - u.OffsetCoordinateByScaledHeight (128), 0, u.OffsetCoordinateByScaledHeight (128), u.OffsetCoordinateByScaledHeight (128)), "") && actor.animation.IsPlaying ("walk_pant") == false) {
			Time.timeScale += 0.05f;
			hasPushedButton = true;
		}
	
		// Children of the group are placed relative to this rectangle. The rectangle sits flush
		// right and is as wide as the button plus a scrollbar's width.
		GUI.BeginGroup (new Rect (Screen.width - u.OffsetCoordinateByScaledHeight (140) - GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight (140) + GUI.skin.verticalScrollbar.fixedWidth, Screen.height));

		// This runs the same exit as the timeout in Update. Time.timeScale is global and outlasts
		// the level load, so it must be put back to 1 here.
		if (GUI.Button (new Rect (u.OffsetCoordinateByScaledHeight (50) + (GUI.skin.verticalScrollbar.fixedWidth / 2), u.OffsetCoordinateByScaledHeight (604), u.OffsetCoordinateByScaledHeight (64), u.OffsetCoordinateByScaledHeight (64)), Resources.Load ("art_done_btn_tx") as Texture, new GUIStyle ())) {
			Time.timeScale = 1;
			Doll.action = "rest";
			Doll.nextAction = "rest";
			Doll.tempCelHashtable.Clear ();
			Application.LoadLevel ("dressing");
		}
		GUI.EndGroup ();
	}
	
	public WalkScript ()
	{
		
	}
	
	public void Update ()
	{
		d = new Doll ();
		// Update replaces u each frame. OnGUI uses u and runs after Update.
		u = new Utilities ();
		// Example: with a baseline of 5, 10 seconds of walking and a multiplier of 48, this gives
		// 5 + 10×48/60/5 = 6.6, which the int cast truncates to 6.
		Doll.vital9 = (int)(startingVital9 + duration * timeMultiplier / 60 / 5);
		// A float division: a 1920x1080 screen gives 1.78.
		aspectRatio = (float)Screen.width / Screen.height;
		
		// Time.deltaTime is already scaled by timeScale, so dividing by timeScale gives back
		// roughly real time and the face keeps animating at 24 fps during slowdown. At timeScale
		// 0.5 and 1/60 s real, this adds (1/120)×24/0.5 = 0.4 frames.
		frameTimer += Time.deltaTime * 24 / Time.timeScale;
		frameNumber = Mathf.FloorToInt (frameTimer);
		
		
		d.AnimateFace (frameNumber);
		
		if (actor.animation.IsPlaying ("walk_to_action")) {
			if (startTime == 0)
				startTime = Time.realtimeSinceStartup;
			if (startedWalkToActionTime == 0)
				startedWalkToActionTime = Time.time;
			// The background stays still for the first 0.78 seconds of game time of
			// walk_to_action.
			if (Time.time > startedWalkToActionTime + 0.78f) {
				if (startedWalkToActionTime2 == 0)
					startedWalkToActionTime2 = Time.time;
				// The offset grows by a third of a texture width per second, divided by the aspect
				// ratio. For example, 3 seconds on a 1.78 screen gives about 0.56.
				float offset = (Time.time - startedWalkToActionTime2) / 3f / aspectRatio;
				Vector2 textureOffset = background.renderer.material.mainTextureOffset;
				background.renderer.material.mainTextureOffset = textureOffset = new Vector2 (offset, textureOffset.y);
				duration = Time.realtimeSinceStartup - startTime;
			}
		}
		if (actor.animation.IsPlaying ("walk_action")) {
			// Suppose the scroll started at 5 and walk_action starts at 6. The stored value
			// becomes -1, so at time 7 the offset base is (7−6)−(−1) = 2, which is the same as
			// 7−5.
			if (startedWalkActionTime == 0) {
				startedWalkActionTime = Time.time;
				startedWalkToActionTime2 = startedWalkToActionTime2 - Time.time;
			}
			float offset = ((Time.time - startedWalkActionTime) - startedWalkToActionTime2) / 3f / aspectRatio;
			Vector2 textureOffset = background.renderer.material.mainTextureOffset;
			background.renderer.material.mainTextureOffset = textureOffset = new Vector2 (offset, textureOffset.y);
			duration = Time.realtimeSinceStartup - startTime;
		}
		if (actor.animation.IsPlaying ("walk_to_pant")) {
			if (startedWalkToPantTime == 0)
				startedWalkToPantTime = Time.time;
			// Scrolling continues only for the first 0.23 seconds of walk_to_pant, and then the
			// background stops.
			if (Time.time < startedWalkToPantTime + 0.23f) {
				if (startedWalkToActionTime2 == 0)
					startedWalkToActionTime2 = Time.time;
				float offset = ((Time.time - startedWalkActionTime) - startedWalkToActionTime2) / 3f / aspectRatio;
				Vector2 textureOffset = background.renderer.material.mainTextureOffset;
				background.renderer.material.mainTextureOffset = textureOffset = new Vector2 (offset, textureOffset.y);
				duration = Time.realtimeSinceStartup - startTime;
			}
		}
		
		// The pant check needs time to be slowed below 0.33 and no tap in the previous frame.
		if (hasPushedButton == false && Time.timeScale < 0.33f) {
			if (actor.animation.IsPlaying ("walk_action")) {
				int currentFrame = 0;
				// The last state with a nonzero normalizedTime wins. Its fractional part times 30
				// gives the frame: 2.97 gives 89, and 89 mod 30 is 29.
				foreach(AnimationState state in actor.animation) {
					if (state.normalizedTime != 0) {
						currentFrame = (int)(state.normalizedTime * 30) % 30;
					}
				}
				// Only frame 29, the last of 30, qualifies, so the switch to panting happens at
				// the end of a cycle.
				if (currentFrame > 28) {
					actor.animation.Play ("walk_to_pant");
					actor.animation.PlayQueued ("walk_pant");
				}
			}
		}
		if (actor.animation.IsPlaying ("walk_pant") && startedPant == false) {
			// startedPant limits the 0.25 boost and the pant action to once per scene instance.
			startedPant = true;
			Time.timeScale += 0.25f;
			Doll.nextAction = "pant";
		}
		// deltaTime shrinks with timeScale, so the decay slows as time slows. At scale 1 and 60
		// fps, the scale drops by 1/600 per frame.
		Time.timeScale -= Time.deltaTime / 10;
		// Clearing the flag here means each press counts for only one Update.
		hasPushedButton = false;
		
			if (Time.timeScale < 0.1f) {
				Time.timeScale = 1;
				Doll.action = "rest";
				Doll.nextAction = "rest";
				Doll.tempCelHashtable.Clear ();
				Application.LoadLevel ("dressing");
			}
	}
	 
	 
	public void Main()
	{	
		bgImage = GameObject.Find ("Background Image");
		// Update adds walking gain to this baseline, so Main must run before Update does.
		startingVital9 = Doll.vital9;
		// Loads from Resources the texture whose name is stored under the PlayerPrefs key
		// "Background".
		background.renderer.material.mainTexture = Resources.Load (PlayerPrefs.GetString ("Background")) as Texture;
		// The foot textures come from cached cels keyed by the level name plus a suffix. A missing
		// key or a non-texture entry gives null through the as-cast.
		GameObject.FindWithTag("footLeft").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footLeft0"] as Texture;
		GameObject.FindWithTag("footRight").renderer.materials[0].mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footRight0"] as Texture;
	}
	
}
