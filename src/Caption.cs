/*
 * Shows one timed text caption in the scene. NewMessage stores the pending text. UpdateMessage is
 * called repeatedly, with Time.deltaTime driving its timer. When a changed message is pending it
 * spawns a bubble prefab with a GUIText label, and it destroys the bubble once messageDuration
 * seconds have passed. The fields messageChanged, postActive, oldMessage and
 * timeSinceLastMessagePosted carry this state between calls, so only one caption is live at a
 * time.
 */
using System;
using UnityEngine;

[Serializable]
public class Caption{
	public string message;
	public string oldMessage;
	public bool messageChanged;
	public float timeSinceLastMessagePosted;
	public bool postActive;
	public float messageDuration;
	public Vector2 location;
	public GameObject caption;
	public Color messageColor;
	public Texture2D transparentPixel;
	public Caption() {
		message = "This is a test of the Emergency Broadcast System.";
		messageDuration = 15f;
		messageColor = Color.black;
	}
	public Caption(float incomingMessageDuration) {
		message = "This is a test of the Emergency Broadcast System.";
		messageDuration = incomingMessageDuration;
		messageColor = Color.black;
	}
	public Caption(float incomingMessageDuration, Color incomingMessageColor) {
		message = "This is a test of the Emergency Broadcast System.";
		messageDuration = incomingMessageDuration;
		messageColor = incomingMessageColor;
	}
	public virtual void UpdateMessage() {
		// A new caption starts only when none is showing and NewMessage has flagged a change;
		// oldMessage records the shown text so repeats of it are ignored.
		if(postActive == false && messageChanged == true){
			timeSinceLastMessagePosted = 0.0f;
			messageChanged = false;
			oldMessage = message;
			postActive = true;
			Vector3 location = new Vector3(6.0f,0.9f,4.0f);
			caption = GameObject.Instantiate(Resources.Load("bubbles_action_pf"),location,Quaternion.identity) as GameObject;
			caption.AddComponent("GUIText");
			caption.guiText.material.color = messageColor;
			caption.guiText.text = message;
			caption.guiText.alignment =	TextAlignment.Center;
			caption.guiText.anchor = TextAnchor.MiddleCenter;
			caption.guiText.pixelOffset = new Vector2((location.x-0.3f) *Screen.width * -1,0);
			GUIStyle testText = new GUIStyle();
			Vector2 size = testText.CalcSize (new GUIContent(caption.guiText.text));
			// The bubble is scaled from the measured pixel size of the text, and text not starting
			// with ':' gets a negative x scale; for example, text 68 px wide gives an x scale of 2
			// with the colon and about -1.84 without it.
			if(caption.guiText.text.StartsWith(":")){
				caption.transform.localScale = new Vector3 (size.x / 34,1, size.y / 13);
			}else{
				caption.transform.localScale = new Vector3 (size.x / -37,1, size.y / 13);
			}
			// A 1x1 cyan texture is created for each caption and destroyed with it when the
			// caption expires.
			transparentPixel = new Texture2D(1,1);
			transparentPixel.SetPixel(0,0,Color.cyan);
			transparentPixel.Apply();
			caption.renderer.material.mainTexture = transparentPixel;
			caption.renderer.material.shader = Shader.Find("Unlit/Transparent");
		}else if(postActive == true){
			timeSinceLastMessagePosted += Time.deltaTime;
			// Clearing the flag here drops any NewMessage call made while a caption is showing, so
			// only a call after it expires starts a new caption.
			messageChanged = false;
			if(timeSinceLastMessagePosted > messageDuration){
				postActive = false;
				UnityEngine.Object.Destroy(caption.renderer.material);
				UnityEngine.Object.Destroy(caption);
				UnityEngine.Object.Destroy(transparentPixel);
			}
		}
	}
	public virtual void NewMessage( string incomingMessage ) {
		if(incomingMessage != oldMessage){
			messageChanged = true;
			message = incomingMessage;
		}else{
			messageChanged = false;
		}
	}
	public virtual void NewMessage( string[] incomingMessages ) {
		// The int overload of Random.Range excludes its upper bound, so any index from 0 to
		// Length-1 can be picked; an empty array throws on the index.
		string incomingMessage = incomingMessages[UnityEngine.Random.Range (0,incomingMessages.Length)];
		if(incomingMessage != oldMessage){
			messageChanged = true;
			message = incomingMessage;
		}else{
			messageChanged = false;
		}
	}
    public virtual void Main() {
    }
}
