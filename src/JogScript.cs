/*
 * Runs a jogging scene in which the player keeps the jog going by pressing a button that adds to
 * Time.timeScale, while Update lowers that scale a little every frame. While "jog_action" plays,
 * Update scrolls two backgrounds, swaps the foot cel textures by animation phase and raises
 * Doll.vital9 in step with elapsed real jog time. When the scale falls below 0.4 without a press,
 * the actor crossfades into panting; below 0.2, or when the done button is pressed, the doll is
 * set back to "rest", its cel cache is cleared and the "dressing" level loads. Unity calls OnGUI
 * after Update, so a press sets hasPushedButton for the next Update, which clears it at its end.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class JogScript : MonoBehaviour
{
  public Composite c;
  public Doll d;
  public Utilities u;
  public GameObject bgImage;
  public int frameNumber;
  public float frameTimer = 0;
  public float speed = 8;
  public int timeMultiplier = 48;
  public float startTime = 0;
  public GameObject actor;
  public bool hasPushedButton = false;
  public float startedSkateActionTime = 0;
  public float startedJogActionTime = 0;
  public float startedSkateActionTime2 = 0;
  public float startedWalkActionTime = 0;
  public float startedWalkToPantTime = 0;
  public bool startedPant = false;
  public float screenWidth;
  public float aspectRatio;
  public float duration;
  public float startingVital9;
  public GameObject background;

  virtual public void OnGUI()
  {
    u = new Utilities();
    GUI.skin = Resources.Load("ButtonGUISkin") as GUISkin;
    // Square button of 128 scaled units at the top-right corner, with no label; each press adds
    // 0.15 to the time scale.
    if (GUI.Button(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(128), 0, u.OffsetCoordinateByScaledHeight(128), u.OffsetCoordinateByScaledHeight(128)), string.Empty))
    {
      Time.timeScale = Time.timeScale + 0.15f;
      hasPushedButton = true;
    }


    // Group anchored to the right edge, 140 scaled units plus one scrollbar width wide; rectangles
    // inside it are relative to the group.
    GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0, u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth, Screen.height));


    if (GUI.Button(new Rect(u.OffsetCoordinateByScaledHeight(50) + GUI.skin.verticalScrollbar.fixedWidth / 2, u.OffsetCoordinateByScaledHeight(604), u.OffsetCoordinateByScaledHeight(64), u.OffsetCoordinateByScaledHeight(64)), Resources.Load("art_done_btn_tx") as Texture, new GUIStyle()))
    {
      Time.timeScale = 1;
      Doll.action = "rest";
      Doll.nextAction = "rest";
      // Cached cels are dropped before the level changes, the same reset Update performs when the
      // time scale runs out.
      Doll.tempCelHashtable.Clear();
      Application.LoadLevel("dressing");
    }
    GUI.EndGroup();
  }


  virtual public void Main()
  {

    bgImage = GameObject.Find("Background Image");
    startingVital9 = Doll.vital9;
    background.renderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString("Background")) as Texture;

  }


  // Update is called once per frame 

  virtual public void Update()
  {
    d = new Doll();
    u = new Utilities();

    if (actor.animation.IsPlaying("jog_to_action") && startTime == 0)
      startTime = Time.realtimeSinceStartup;
    Doll.vital9 = (int)(startingVital9 + duration * timeMultiplier / 60 / 5);

    aspectRatio = (float)Screen.width / Screen.height;
    // Time.deltaTime is scaled, so dividing by timeScale advances about 24 face frames per real
    // second; at scale 0.5 a 0.0083 s step adds 0.0083*24/0.5 ≈ 0.4.
    frameTimer = frameTimer + Time.deltaTime * 24 / Time.timeScale;
    frameNumber = Mathf.FloorToInt(frameTimer);
    d.AnimateFace(frameNumber);


    if (actor.animation.IsPlaying("jog_action"))
    {
      if (startedJogActionTime == 0)
      {
        startedJogActionTime = Time.time;
        // The first jog frame records its start time, and all scrolling below is measured from it.
        startedSkateActionTime2 = startedSkateActionTime2 - Time.time;
      }


      // Moves the GUITexture left by one Screen.width every 1.6 s, wrapped by screenWidth; e.g.
      // width 1024, 0.8 s in, screenWidth 2048 and aspect 1.333 give -(512/1.333) + 1024 ≈ 640.
      var pos = -(((Screen.width * ((Time.time - startedJogActionTime) / 1.6f)) % screenWidth) / aspectRatio) + screenWidth / 2;

      Rect pixelInset = bgImage.guiTexture.pixelInset;
      pixelInset.x = pos;
      bgImage.guiTexture.pixelInset = pixelInset;

      // Offset grows by 1/aspectRatio every 1.6 s, so a repeating texture appears to slide
      // endlessly.
      var pos2 = (Time.time - startedJogActionTime) / 1.6f / aspectRatio;
      Vector2 textureOffset = background.renderer.material.mainTextureOffset;
      textureOffset.x = pos2;
      background.renderer.material.mainTextureOffset = textureOffset;

      duration = Time.realtimeSinceStartup - startTime;

      int normalizedTime = 0;
      // The last state in enumeration order with a nonzero normalizedTime wins; e.g. 2.25 gives
      // (67.5 % 30) = 7.5, truncated to slot 7 of 0..29.
      foreach (AnimationState state in actor.animation)
      {
        if (state.normalizedTime != 0)
        {
          normalizedTime = (int)((state.normalizedTime * 30) % 30);
        }
      }

      // The checks do not stop at the first match, so the highest threshold not above the slot
      // decides; slot 7 ends on footLeft3 and footRight1. Keys carry the current level name as a
      // prefix.
      if (normalizedTime >= 0)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft0"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight0"] as Texture);
      }
      if (normalizedTime >= 6)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft3"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight1"] as Texture);
      }
      if (normalizedTime >= 8)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft3"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight1"] as Texture);
      }
      if (normalizedTime >= 10)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft0"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight1"] as Texture);
      }
      if (normalizedTime >= 13)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft0"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight1"] as Texture);
      }
      if (normalizedTime >= 17)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft0"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight0"] as Texture);
      }
      if (normalizedTime >= 21)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft1"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight3"] as Texture);
      }
      if (normalizedTime >= 25)
      {
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft1"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight0"] as Texture);
      }
    }



    // Triggers only when no press arrived since the last Update and the scale has decayed below
    // 0.4.
    if (!(hasPushedButton) && !(Time.timeScale >= 0.4f))
    {
      if (actor.animation.IsPlaying("jog_action"))
      {
        actor.animation.CrossFade("jog_to_pant");
        actor.animation.PlayQueued("jog_pant");
        GameObject.FindWithTag("footLeft").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footLeft0"] as Texture);
        GameObject.FindWithTag("footRight").renderer.material.mainTexture = (Doll.tempCelHashtable[(Application.loadedLevelName) + "_footRight0"] as Texture);
      }
    }
    // startedPant makes this run once, marking the doll as panting and giving the scale a 0.2
    // boost.
    if (actor.animation.IsPlaying("jog_pant") && !startedPant)
    {
      startedPant = true;
      Doll.action = "pant";
      Doll.nextAction = "pant";
      Time.timeScale = Time.timeScale + 0.2f;
    }

    // Decay uses scaled deltaTime, so it slows as the scale drops; at scale 1 and 60 fps it loses
    // about 0.0017 per frame.
    Time.timeScale = Time.timeScale - Time.deltaTime / 10;
    hasPushedButton = false;

    if (Time.timeScale < 0.2f)
    {
      Time.timeScale = 1;
      Doll.action = "rest";
      Doll.nextAction = "rest";
      Doll.tempCelHashtable.Clear();
      Application.LoadLevel("dressing");
    }
  }
}
