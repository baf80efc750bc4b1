/*
 * Picks a background for the previous scene recorded under Level, clears the right-side hair cels
 * from Doll.celHashtable, records this scene's name and loads the dressing level, all inside one
 * Start call.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToDressingScript : MonoBehaviour {

	public Doll d = new Doll ();

	public GameObject bgImage;

	void Start () {
		bgImage = GameObject.Find ("Background Image");

		// GetString returns an empty string for a missing key, so only splashScreen gives the
		// splash art and any other value falls through to the bedroom art.
		if(PlayerPrefs.GetString("Level").Equals("splashScreen"))
			bgImage.guiTexture.texture = Resources.Load ("art_splashscreen_tx") as Texture2D;
		else
			bgImage.guiTexture.texture = Resources.Load ("art_bg_bedroom_tx") as Texture2D;

		// Matching keys are collected before removal because a Hashtable cannot be changed while
		// its Keys are enumerated.
		ArrayList keysToRemove = new ArrayList ();

		foreach (string k in Doll.celHashtable.Keys) {
			if (k.Contains ("rightSidehair"))
				keysToRemove.Add (k);
		}
		foreach(var key in keysToRemove)
			Doll.celHashtable.Remove(key);

		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		Application.LoadLevel ("dressing");
	}
}
