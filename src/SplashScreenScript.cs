/*
 * Runs the splash scene. Start stretches the background to the screen's aspect ratio. Update
 * spreads doll and character-panel preparation over the first frames, then loads the dressing
 * scene. OnGUI switches an about view on and off: it swaps the background texture and shows link
 * buttons and a scrolling legal notice. The about flag is shared by OnGUI and Update, and Update
 * does not leave the scene while it is set.
 */
using UnityEngine;

public class SplashScreenScript : MonoBehaviour {
	
	public Doll d;
	public Utilities u;
	/// <summary>
	/// Frame counter for Update's staged work. It starts at 0 and is incremented once at the end of
	/// each Update.
	/// </summary>
	public int iteration;
	public bool about;
	public GameObject bgImage;
	/// <summary>
	/// Kept between OnGUI calls so the legal notice keeps its scroll offset from frame to frame.
	/// </summary>
	public Vector2 scrollPosition;
	
	public string legalText = "© 2012 Greenfield Board\nAll artwork is property of the Greenfield Board with perpetual licensing rights to all current and future compiled code associated with the Soy Pals game.\n\n© 2012 Brightleaf Games, LLC\nAll associated source and compiled code associated with this application, with the exclusion of that outlined below, is property of Brightleaf Games, LLC.\n\n© 2010 Alex Sample\nThis application makes use of XMLNode.js, XMLParser.js, and XMLNodeList.js, which are all open source code created by Alex Sample (alex.sample@mail.example) under the MIT License.\nPermission is hereby granted, free of charge, to any person obtaining a copy of XMLNode.js, XMLParser.js, and XMLNodeList.js and associated documentation files (the \"Software\"), to deal in the Software without restriction, including without limitation the rights to use, copy, modify, merge, publish, distribute, sublicense, and/or sell copies of the Software, and to permit persons to whom the Software is furnished to do so, subject to the following conditions:\n\nTHE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR IMPLIED, INCLUDING BUT NOT LIMITED TO THE WARRANTIES OF MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE AND NONINFRINGEMENT. IN NO EVENT SHALL THE AUTHORS OR COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, DAMAGES OR OTHER LIABILITY, WHETHER IN AN ACTION OF CONTRACT, TORT OR OTHERWISE, ARISING FROM, OUT OF OR IN CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER DEALINGS IN THE SOFTWARE.";
	
	public virtual void Start () {
		
		// Records the current scene name under the "Level" key in PlayerPrefs.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		
		bgImage = GameObject.Find("Background Image");
		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float aspectRatio = screenWidth / screenHeight;
		
		// The ratio is 1 or more when the screen is no wider than 16:9. For a 4:3 screen, 1.778 /
		// 1.333 = 1.333, so the background's x scale becomes 1.333.
		if (16.0f / 9.0f / aspectRatio >= 1) {
			float scale = 16.0f / 9.0f / aspectRatio;
			Vector3 v = bgImage.transform.localScale;
			v.x = scale;
			bgImage.transform.localScale = v;
		} else {
			// Wider than 16:9: x scale is reset to 1 and the existing y scale is multiplied by
			// aspect * 9 / 16. For a 2:1 screen that is 2 * 9 / 16 = 1.125.
			int newScaledX = 1;
			Vector3 v = bgImage.transform.localScale;
			v.x = newScaledX;
			bgImage.transform.localScale = v;
			
			float newScaledY = bgImage.transform.localScale.y * (aspectRatio / 16.0f * 9.0f);
			v = bgImage.transform.localScale;
			v.y = newScaledY;
			bgImage.transform.localScale = v;
		}
		
	}
	
	public virtual void OnGUI () {
		
		// The skin is reloaded on every OnGUI call.
		GUI.skin = Resources.Load("GUISkin") as GUISkin;
		
		if (!about){
			
			// A 32-pixel info button centred at 7/8 of the screen width and height. Clicking it
			// enters the about view and swaps in the about artwork.
			if (GUI.Button(new Rect(Screen.width * 7 / 8 - 16, Screen.height * 7 / 8 - 16, 32, 32), Resources.Load("art_info_button_tx", typeof(Texture)) as Texture)){
				
				about = true;
				bgImage.guiTexture.texture = Resources.Load("art_about_tx", typeof(Texture)) as Texture;
				
			}
			
		} 
		
		else{
			// These rects are fractions of the screen measured from the centre and multiplied by
			// the background scale set in Start, so the hot spots stay over the same parts of the
			// stretched art. Each is 0.24 of the width and 0.18 of the height, placed 0.066 right
			// of centre.
			if (GUI.Button(new Rect(Screen.width * (0.5f + 0.066f * bgImage.guiTexture.transform.localScale.x), Screen.height * (0.5f - 0.23f * bgImage.guiTexture.transform.localScale.y), Screen.width * 0.24f * bgImage.guiTexture.transform.localScale.x, Screen.height * 0.18f * bgImage.guiTexture.transform.localScale.y), string.Empty)){
				
				// Opens an external web page through the platform's URL handler.
				Application.OpenURL("http://greenfieldboard.example/");
				
			}
			
			if (GUI.Button(new Rect(Screen.width * (0.5f + 0.066f * bgImage.guiTexture.transform.localScale.x), Screen.height * (0.5f - 0.035f * bgImage.guiTexture.transform.localScale.y), Screen.width * 0.24f * bgImage.guiTexture.transform.localScale.x, Screen.height * 0.18f * bgImage.guiTexture.transform.localScale.y), string.Empty)){
				
				Application.OpenURL("http://www.brightleafgames.example/");
				
			}
			
			// The click result is not read. The button only draws the skin's button box behind the
			// scroll area, narrowed by the scrollbar width.
			GUI.Button(new Rect(Screen.width * (0.5f + 0.066f * bgImage.guiTexture.transform.localScale.x), Screen.height *(0.5f + 0.16f * bgImage.guiTexture.transform.localScale.y), Screen.width * 0.24f * bgImage.guiTexture.transform.localScale.x - GUI.skin.verticalScrollbar.fixedWidth, Screen.height * 0.18f * bgImage.guiTexture.transform.localScale.y), string.Empty);
			
			GUILayout.BeginArea(new Rect(Screen.width * (0.5f + 0.066f * bgImage.guiTexture.transform.localScale.x), Screen.height * (0.5f + 0.16f * bgImage.guiTexture.transform.localScale.y), Screen.width * 0.24f * bgImage.guiTexture.transform.localScale.x, Screen.height * 0.18f * bgImage.guiTexture.transform.localScale.y));
			
			// ExpandHeight(false) keeps the scroll view inside the fixed area, so the long label
			// scrolls instead of growing the layout.
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, new GUILayoutOption[]{GUILayout.ExpandHeight(false)});			
		
			// The label width is the area width minus the scrollbar width and one more pixel. The
			// text wraps inside that width and scrolls only vertically.
			GUILayout.Label(legalText, new GUILayoutOption[]{GUILayout.ExpandHeight(true), GUILayout.Width(Screen.width * 0.24f * bgImage.guiTexture.transform.localScale.x - GUI.skin.verticalScrollbar.fixedWidth - 1)});
			
			GUILayout.EndScrollView();
			
			GUILayout.EndArea();
			
				
			// Full-screen invisible button drawn after the other about controls. A click it
			// receives leaves the about view.
			if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty)){
				
				about = false;
				
				// Restores the splash artwork that was replaced when the about view opened.
				bgImage.guiTexture.texture = Resources.Load("art_splashscreen_tx", typeof(Texture)) as Texture;
				
			}
			
		}
		
	}
	
	public virtual void Update() {
		
		// New Doll and Utilities instances are created every frame. The static perspective is set
		// to "front" before any compositing happens.
		d = new Doll();
		u = new Utilities();
		
		Doll.perspective = "front";
		
		// Frame 1 composites the body and frees assets it no longer uses. Because the next check
		// is a separate if, frame 1 also reaches the else-if and calls AnimateFace(0).
		if (iteration == 1){
			
			d.CompositeBody();
			Resources.UnloadUnusedAssets();
			
		}
		
		// Frame 2 builds the hair icons. Frames up to 121 animate the face with iteration - 1.
		if (iteration == 2){
			
			CharacterPanel c = new CharacterPanel();
			
			c.PopulateHairIcons();
			Resources.UnloadUnusedAssets();
			
		}
		
		else if (iteration <= 121){
			
			d.AnimateFace(iteration - 1);
			
		}
		
		else if (!about && !(Time.timeSinceLevelLoad <= 2)){
			
			Application.LoadLevel("dressing");
			
		}
		
		iteration ++;
		
	}
	
	public virtual void Main() {}
	
}
