/*
 * Restores a customized character from PlayerPrefs into a shared table loaded from XML at startup,
 * and writes it back when the app quits or pauses. Awake first stretches the background image to
 * the screen's aspect ratio. It then loads the static XMLLoad.xmlHashtable once and overlays any
 * saved face, hair, outfit and point values on it. OnApplicationQuit reverses the path: it reads
 * each setup value from that table and stores it under the same PlayerPrefs key, packing outfits
 * into one string delimited by '~' and '_' that Awake parses. Both methods rely on the field x,
 * which only Awake assigns, so Awake must run before a quit or pause is handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class AlphaOmegaScript : MonoBehaviour
{
  /// <summary>
  /// Replaced with a fresh Doll at the end of Awake and again at the start of OnApplicationQuit;
  /// the Doll state read and written here is held in its static members tofuPoints and
  /// celHashtable.
  /// </summary>
  public Doll d;
  /// <summary>
  /// Helper that reads and writes the nested table; it is created in Awake and dereferenced by
  /// OnApplicationQuit.
  /// </summary>
  public XMLLoad x;
  public Stream s;
  public BinaryFormatter b;
  public float screenWidth;
  public float screenHeight;
  public float screenRatio;

  public GameObject bgImage;

  public AlphaOmegaScript()
  {
    this.b = new BinaryFormatter();
  }

  public virtual void Awake()
  {
    this.bgImage = GameObject.Find("Background Image");
    this.screenWidth = Screen.width;
    this.screenHeight = Screen.height;
    // Width divided by height; for example, 1920x1080 gives 1.7777778, the 16:9 reference used
    // below.
    this.screenRatio = (this.screenWidth / this.screenHeight);
    string[] outfits;
    int index;
    Vector3 localScale;
    // A screen wider than 16:9 sets the background's y scale, and a narrower one sets its x scale;
    // the other axis keeps its current scale. For example, 2560x1080 gives a ratio of about 2.370
    // and a y scale of 2.370 / 1.7777778 ≈ 1.333, while 1024x768 gives a ratio of 1.333 and an x
    // scale of 1.7777778 / 1.333 ≈ 1.333. Exactly 16:9 takes the first branch and sets y to 1.
    if (this.screenRatio >= 1.7777778f)
    {
      localScale = this.bgImage.transform.localScale;
      localScale.y = this.screenRatio / 1.7777778f;
      this.bgImage.transform.localScale = localScale;
    }
    else
    {
      localScale = this.bgImage.transform.localScale;
      localScale.x = 1.7777778f / this.screenRatio;
      this.bgImage.transform.localScale = localScale;
    }
    this.x = new XMLLoad();
    // Because the table is static, only an Awake that finds it null loads "uiInit" and applies the
    // saved values; later Awake calls reuse the table already edited in memory.
    if (XMLLoad.xmlHashtable == null)
    {
      XMLLoad.xmlHashtable = this.x.ReadXMLIntoHashTable("uiInit");
      // Each saved key overrides the loaded default only when it is present, so a first run keeps
      // the values read from "uiInit".
      if (PlayerPrefs.HasKey("headShapeStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "headShapeStyle", 0, PlayerPrefs.GetString("headShapeStyle"));
      if (PlayerPrefs.HasKey("skinColor"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0, PlayerPrefs.GetString("skinColor"));
      if (PlayerPrefs.HasKey("mouthStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "mouthStyle", 0, PlayerPrefs.GetString("mouthStyle"));
      if (PlayerPrefs.HasKey("leftEyeStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeStyle", 0, PlayerPrefs.GetString("leftEyeStyle"));
      if (PlayerPrefs.HasKey("leftEyeColor1"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0, PlayerPrefs.GetString("leftEyeColor1"));
      if (PlayerPrefs.HasKey("leftEyeColor2"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor2", 0, PlayerPrefs.GetString("leftEyeColor2"));
      if (PlayerPrefs.HasKey("leftEyePrimaryColor"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyePrimaryColor", 0, PlayerPrefs.GetString("leftEyePrimaryColor"));
      if (PlayerPrefs.HasKey("rightEyeStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeStyle", 0, PlayerPrefs.GetString("rightEyeStyle"));
      if (PlayerPrefs.HasKey("rightEyeColor1"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0, PlayerPrefs.GetString("rightEyeColor1"));
      if (PlayerPrefs.HasKey("rightEyeColor2"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor2", 0, PlayerPrefs.GetString("rightEyeColor2"));
      if (PlayerPrefs.HasKey("rightEyePrimaryColor"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyePrimaryColor", 0, PlayerPrefs.GetString("rightEyePrimaryColor"));
      if (PlayerPrefs.HasKey("leftEyebrowStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyebrowStyle", 0, PlayerPrefs.GetString("leftEyebrowStyle"));
      if (PlayerPrefs.HasKey("rightEyebrowStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyebrowStyle", 0, PlayerPrefs.GetString("rightEyebrowStyle"));
      if (PlayerPrefs.HasKey("hairStyle"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairStyle", 0, PlayerPrefs.GetString("hairStyle"));
      if (PlayerPrefs.HasKey("hairColor"))
        this.x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0, PlayerPrefs.GetString("hairColor"));
      if (PlayerPrefs.HasKey("tofuPoints"))
        Doll.tofuPoints = PlayerPrefs.GetInt("tofuPoints");
      if (PlayerPrefs.HasKey("outfits"))
      {
        // The saved string starts with '~', so element 0 is empty and the loop begins at 1,
        // writing outfit slot index-1. Example: "~a_1_2_3_4~b_5_6_7_8" fills slots 0 and 1.
        outfits = PlayerPrefs.GetString("outfits").Split('~');
        string[] fields;
        // Each entry must split into at least five '_' fields (name, color1, color2, primary and
        // layer), in the order OnApplicationQuit writes them.
        for (index = 1; index < outfits.Length; index++)
        {
          fields = outfits[index].Split('_');
          this.x.SetTier4Name(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index - 1, fields[0]);
          this.x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index - 1, "color1", 0, fields[1]);
          this.x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index - 1, "color2", 0, fields[2]);
          this.x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index - 1, "primary", 0, fields[3]);
          this.x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index - 1, "layer", 0, fields[4]);
        }
      }
    }
    // Created only after the table has been filled and the saved points restored.
    this.d = new Doll();
  }

  /// <summary>
  /// Only acts on a pause, not on a resume, and once Awake has filled the table; it then saves
  /// everything and quits, so pausing ends the app.
  /// </summary>
  public virtual void OnApplicationPause(bool pauseStatus)
  {
    if (pauseStatus && XMLLoad.xmlHashtable != null)
    {
      this.OnApplicationQuit();
      Application.Quit();
    }
  }

  public virtual void OnApplicationQuit()
  {
    this.d = new Doll();
    // For the "bike" level only, entries whose keys contain "rightSidehair" are dropped from
    // Doll.celHashtable before saving.
    if (PlayerPrefs.GetString("Level") == "bike")
    {
      // Any exception in this block is swallowed, for example from a null celHashtable or a
      // non-string key reaching Contains, so the saves below still run.
      try
      {
        // Keys are collected first and removed afterwards, because changing a Hashtable while
        // enumerating it makes MoveNext throw.
        UnityScript.Lang.Array hairKeys = new UnityScript.Lang.Array();
        IDictionaryEnumerator enumerator = Doll.celHashtable.GetEnumerator();
        while (enumerator.MoveNext())
        {
          string key = enumerator.Key as string;
          if (key.Contains("rightSidehair"))
            hairKeys.Add(key);
        }
        foreach (object key in hairKeys)
          Doll.celHashtable.Remove(key);
      }
      catch (Exception)
      {
      }
    }
    // Each setup value is cast to string and written under the same key Awake reads, so the two
    // lists must stay in step.
    PlayerPrefs.SetString("headShapeStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "headShapeStyle", 0));
    PlayerPrefs.SetString("skinColor", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0));
    PlayerPrefs.SetString("mouthStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "mouthStyle", 0));
    PlayerPrefs.SetString("leftEyeStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeStyle", 0));
    PlayerPrefs.SetString("leftEyeColor1", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0));
    PlayerPrefs.SetString("leftEyeColor2", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor2", 0));
    PlayerPrefs.SetString("leftEyePrimaryColor", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyePrimaryColor", 0));
    PlayerPrefs.SetString("rightEyeStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeStyle", 0));
    PlayerPrefs.SetString("rightEyeColor1", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0));
    PlayerPrefs.SetString("rightEyeColor2", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor2", 0));
    PlayerPrefs.SetString("rightEyePrimaryColor", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyePrimaryColor", 0));
    PlayerPrefs.SetString("leftEyebrowStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyebrowStyle", 0));
    PlayerPrefs.SetString("rightEyebrowStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyebrowStyle", 0));
    PlayerPrefs.SetString("hairStyle", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairStyle", 0));
    PlayerPrefs.SetString("hairColor", (string) this.x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0));
    // Number of outfit entries under setup. Zero leaves the string empty, which Awake's split
    // turns into a single empty element and no slots.
    int tier4IDCount = this.x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit");
    string outfits = string.Empty;
    for (int index = 0; index < tier4IDCount; index++)
    {
      // Every entry is prefixed with '~', which produces the leading empty element Awake skips. A
      // null result from an 'as string' cast adds nothing between its underscores.
      outfits = outfits + "~" + this.x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index) + "_" + (this.x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index, "color1", 0) as string);
      outfits = outfits + "_" + (this.x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index, "color2", 0) as string) + "_" + (this.x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index, "primary", 0) as string) + "_" + (this.x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", index, "layer", 0) as string);
    }
    PlayerPrefs.SetString("outfits", outfits);
    PlayerPrefs.SetInt("tofuPoints", Doll.tofuPoints);
    // Writes PlayerPrefs to disk, so the values survive the Application.Quit that follows in
    // OnApplicationPause.
    PlayerPrefs.Save();
  }

  public virtual void Main()
  {
  }
}
