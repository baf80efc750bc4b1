/*
 * Shows the eating splash image and runs a fixed frame-counted sequence with the character facing
 * front. It composites the body, animates the face at rest and then chewing, and loads the eating
 * level once the sequence has ended and more than two seconds have passed in this level. No tap is
 * needed.
 */
using UnityEngine;

[System.Serializable]
public class ToEatingScript : MonoBehaviour {

	public Doll d;
	public Utilities u;

	public GameObject bgImage;
	public int iteration = 1;

	public bool preloaded = false;
	public bool buttonPushed = false;

	public GameObject popup;

	void Start () {
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		bgImage = GameObject.Find("Background Image");
		bgImage.guiTexture.texture = Resources.Load("art_eating_splash_tx") as Texture2D;
	}
	
	void Update () {
		d = new Doll();
		u = new Utilities();

		Doll.perspective = "front";

		if (iteration == 1) {
				d.CompositeBody ();
				Resources.UnloadUnusedAssets();
		} else if (iteration <= 121) {
				// Frames 2 to 121 pass 0 to 119 to AnimateFace.
				d.AnimateFace (iteration - 2);
		} else if (iteration == 122) {
				d.AnimateFace (iteration - 2);
				// Frame 122 passes 120 and then releases unreferenced assets.
				Resources.UnloadUnusedAssets();
		} else if (iteration <= 242) {
				Doll.action = "chew";
				Doll.nextAction = "chew";
				// Frames 123 to 242 chew, passing 1 to 120.
				d.AnimateFace (iteration - 122);
		} else {
				Doll.action = "rest";
				Doll.nextAction = "rest";

				// Frames after 242 call LoadLevel once the level has run for more than two
				// seconds.
				if(Time.timeSinceLevelLoad > 2)
					Application.LoadLevel ("eating");
		}
		

		
		iteration += 1;
	}
}
