/*
 * Runs a roller-skating scene driven by Time.timeScale. Update lowers timeScale each frame, and
 * each tap on the top-right button raises it by 0.25. Update moves the skater from
 * rollerSkate_action to rollerSkate_to_pant, scrolls the background during rollerSkate_to_pant,
 * and raises Doll.vital9 with elapsed real time. If timeScale drops below 0.6 with no tap that
 * frame, the skater switches to pant; below 0.4, or when Done is pressed, right-side foot cels are
 * removed, Doll is set back to rest and the "dressing" level loads. Main records startingVital9
 * and foot textures, which Update and the exit build on.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SkateScript : MonoBehaviour
{
	public GameObject bgImage; // for panning effect
	public Composite c;
	public Doll d;
	public int frameNumber;
	public float frameTimer;
	public float speed = 8.0f;

	/// <summary>
	/// Feeds vital9: 60 seconds of duration gives 60 × 48 / 60 / 5 = 9.6, so 9 is added after the
	/// integer cast.
	/// </summary>
	public int timeMultiplier = 48;//for how-fast-do-the-minutes-go-by purposes. 
	public float startTime;  // time since the exercise started
	public GameObject actor;

	public bool hasPushedButton;
	public float startedSkateActionTime;
	public float startedSkateActionTime2;
	public float startedWalkActionTime;
	public float startedWalkToPantTime;
	public bool startedPant;

	public float screenWidth;
	public Utilities u;
	public float duration;
	public float aspectRatio;
	
	public GameObject background;
	
	public float startingVital9;
	
	public virtual void OnGUI()
	{
		// A fresh Utilities is created on every GUI call.
		u = new Utilities();
		
		GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
		
		if(GUI.Button(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty) && !actor.animation.IsPlaying("rollerSkate_pant"))
		{
			// Each tap speeds time up by 0.25; taps are ignored once the character is in
			// rollerSkate_pant.
			Time.timeScale = Time.timeScale+.25f;
			// OnGUI runs after Update, so this flag holds off the pant switch in the next Update,
			// which then clears it.
			hasPushedButton = true;
		}
		
		// A full-height group along the right edge, a scaled 140 plus one scrollbar width wide;
		// the done button's position is relative to it.
		GUI.BeginGroup(new Rect(Screen.width-u.OffsetCoordinateByScaledHeight(128 + 12)-GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(128+12)+GUI.skin.verticalScrollbar.fixedWidth, Screen.height));

		if(GUI.Button(new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth/2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), Resources.Load("art_done_btn_tx") as Texture, new GUIStyle()))
		{
			// timeScale is global and persists into the next scene, so it is reset to 1 before
			// loading.
			Time.timeScale = 1;
			// Keys are collected first and removed afterwards, because removing from a Hashtable
			// while enumerating it invalidates the enumerator.
			UnityScript.Lang.Array deleteCels = new UnityScript.Lang.Array();
			IDictionaryEnumerator e = Doll.celHashtable.GetEnumerator();
			// selects cels that contain "rightSide_foot" in the name...
			while(e.MoveNext())
			{
				string s = e.Key as string;
				
				if(s.Contains("rightSide_foot"))deleteCels.Add(s);
			}
			
			// ... and deletes them
			foreach(object other in deleteCels){
				
				Doll.celHashtable.Remove(other);
			}
		
			// Clears the table Main read the foot textures from.
			Doll.tempCelHashtable.Clear();
		
			Doll.action = "rest";
			Doll.nextAction = "rest";
			
			Application.LoadLevel("dressing");
		}
		
		GUI.EndGroup();
	}
	
	public SkateScript() : base()
	{
		// Repeats the values the field initializers already set.
		speed = 8.0f;
		timeMultiplier = 48;//48 game minutes per real minute. I realize this proves non-linear with respect to iPhone's native time function context.
	}
	
	// Use this for initialization
	public virtual void Main()
	{
		bgImage = GameObject.Find("Background Image");
		startingVital9 = Doll.vital9;
		// The background texture path comes from the "Background" player preference.
		background.renderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString("Background")) as Texture;
		// Keys combine the current scene name with "_footLeft" or "_footRight".
		GameObject.FindWithTag("footLeft").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footLeft"] as Texture;
		GameObject.FindWithTag("footRight").renderer.material.mainTexture = Doll.tempCelHashtable[Application.loadedLevelName + "_footRight"] as Texture;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// A new Doll is created each frame only to call AnimateFace on it.
		d = new Doll();
		
		u = new Utilities();
			
		// A value of 0 means not yet set, so the first Update records the real start time.
		if(this.startTime == 0) 
		{
			this.startTime = Time.realtimeSinceStartup;	
		}
		
		Doll.vital9 = (int)(startingVital9 + (duration*this.timeMultiplier/60)/5); 
		
		// A float division: a 960 by 640 screen gives 1.5.
		aspectRatio = (float)Screen.width/Screen.height;
		
		// deltaTime is scaled by timeScale, so dividing by it advances about 24 frames per real
		// second at any speed.
		frameTimer += Time.deltaTime*24/Time.timeScale;
		frameNumber = Mathf.FloorToInt(frameTimer);
		d.AnimateFace(frameNumber);

			
		if(this.actor.animation.IsPlaying("rollerSkate_action"))
		{
			// The first frame of the action records the time; 0.08 seconds of game time later, the
			// skater cross-fades to rollerSkate_to_pant.
			if(startedSkateActionTime == 0) startedSkateActionTime = Time.time;
			if(Time.time >= startedSkateActionTime+0.08f)
			{
				actor.animation.CrossFade("rollerSkate_to_pant");
			}
		}
		
		
		
		if(actor.animation.IsPlaying("rollerSkate_to_pant"))
		{
			actor.animation.PlayQueued("rollerSkate_to_pant");
			
			// Keeps the start time set during the action, so the scrolling carries on from it.
			if(startedSkateActionTime == 0) startedSkateActionTime = Time.time;
			// The offset grows by 1/3 per second divided by the aspect ratio: about 0.222 per
			// second at 1.5.
			float offsety = (Time.time-startedSkateActionTime)/3/aspectRatio;
			Vector2 offset = background.renderer.material.mainTextureOffset;
			offset.x = offsety;
			background.renderer.material.mainTextureOffset = offset;
			
			// duration advances only during rollerSkate_to_pant, so vital9 rises only then.
			duration = Time.realtimeSinceStartup - this.startTime;
			
		}
		
		if(!hasPushedButton && Time.timeScale < .6f && this.actor.animation.IsPlaying("rollerSkate_to_pant"))
		{
			actor.animation.CrossFade("rollerSkate_pant");
			Doll.action = "pant";
			Doll.nextAction = "pant";
		}
		
		// deltaTime is itself scaled, so the decay is about timeScale/10 per real second: 0.1 per
		// second at 1, and slower as it falls.
		Time.timeScale-=(Time.deltaTime/10);
		// Cleared every frame, so only a tap since the last Update counts.
		hasPushedButton = false;
		
		// Below 0.4, the run ends exactly as the Done button ends it.
		if(Time.timeScale<0.4f)
		{
			Time.timeScale = 1;
			UnityScript.Lang.Array deleteCels = new UnityScript.Lang.Array();
			IDictionaryEnumerator e = Doll.celHashtable.GetEnumerator();
		
			// selects cels that contain "rightSide_foot" in the name...
			while(e.MoveNext())
			{
				string s = e.Key as string;
			
				if(s.Contains("rightSide_foot"))deleteCels.Add(s);
			}
		
			// ... and deletes them
			foreach(object other in deleteCels){
			
				Doll.celHashtable.Remove(other);
			}
			
			Doll.tempCelHashtable.Clear();
			
			Doll.action = "rest";
			Doll.nextAction = "rest";
			
			Application.LoadLevel("dressing");
		}
	}
}
