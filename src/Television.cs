/*
 * Shows a captioned message box ("TV Screen") with an icon. Almost all state is static, so every
 * instance reads and writes the same message, timers and objects. NewMessage marks a change. Each
 * UpdateMessage call then moves through three states: while the box is closed it sizes the box
 * from a measured temporary caption; once tvScreenOpen is true it builds the caption and icon and
 * starts a timer; and while the post is active it counts time and tears both down after
 * messageDuration. FormatString wraps text at 20 characters for the caption.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Television {
	
	/// <summary>
	/// Text waiting to be posted or currently posted. FormatString replaces it with its wrapped
	/// form when it is posted.
	/// </summary>
	public static string message = "This is a test of the Emergency Broadcast System.";
	/// <summary>
	/// Unwrapped text of the last posted message. NewMessage compares against it to decide whether
	/// a message is new.
	/// </summary>
	public static string oldMessage;
	public static bool messageChanged;

	public Utilities u;

	public static float timeSinceLastMessagePosted;
	public static bool postActive;
	public static float messageDuration;
	
	public static Vector2 location;

	public static GameObject caption;

	public static Color messageColor;
	public static bool tvScreenOpen;
	public static bool tvScreenOpening;
	
	/// <summary>
	/// Box height computed when a message is posted, and reset to 0 when the post expires.
	/// </summary>
	public static int targetHeight;
	public static Texture2D iconTexture;
	
	public GUIStyle captionStyle;
	public Vector2 captionSize;
	
	public static GameObject tvScreen;
	public static GameObject icon;
	
	/// <summary>
	/// The constructors write static fields, so the most recently constructed instance sets
	/// duration and colour for all of them. The default is 10 seconds in green; the one-argument
	/// form uses black.
	/// </summary>
	public Television() {
		
		u = new Utilities();
		
		messageDuration = 10f;
		messageColor = Color.green;
		
	}
	
	public Television(float incomingMessageDuration) {
		
		u = new Utilities();
		
		messageDuration = incomingMessageDuration;
		messageColor = Color.black;
		
	}
	
	public Television(float incomingMessageDuration, Color incomingMessageColor) {
		
		u = new Utilities();
		
		messageDuration = incomingMessageDuration;
		messageColor = incomingMessageColor;
		
	}
	
	public virtual void UpdateMessage() {

		// Keeps the icon 4 pixels from the left and centred vertically in the box. For a 72-pixel
		// box and a 48-pixel icon, y = -(48 + 12) = -60, leaving 12 pixels above and below.
		if (icon && tvScreen) icon.guiTexture.pixelInset = new Rect(4, -(u.OffsetCoordinateByScaledHeight(48) + (tvScreen.guiTexture.pixelInset.height - u.OffsetCoordinateByScaledHeight(48))/2), u.OffsetCoordinateByScaledHeight(48), u.OffsetCoordinateByScaledHeight(48));

		// First state: the caption is created only to measure the wrapped text, then destroyed, so
		// the box can be sized before it opens. tvScreenOpening stops this from repeating on every
		// frame.
		if (messageChanged && !tvScreenOpen && !tvScreenOpening){
			
			tvScreenOpening = true;
			tvScreen = GameObject.Find("TV Screen");
			
			caption = Object.Instantiate(Resources.Load("bubbles_action_pf"), new Vector3(0, 1), Quaternion.identity) as GameObject;
			
			caption.AddComponent("GUIText");
			caption.guiText.text = FormatString(message);
			caption.guiText.font = Resources.Load("Fonts/LAOUI") as Font;
			captionStyle = new GUIStyle();
			captionSize = captionStyle.CalcSize(new GUIContent(caption.guiText.text));
			
			// The text width is rounded to an even number, then 28 pixels of padding and the icon
			// size are added. With 120-pixel text and a 48-pixel icon the box is 196 wide, with x
			// = -98 to centre it on its transform.
			float newWidth = Mathf.Round(captionSize.x / 2) * 2 + 28 + u.OffsetCoordinateByScaledHeight(48);
			Rect r = tvScreen.guiTexture.pixelInset;
			r.width = newWidth;
			tvScreen.guiTexture.pixelInset = r;
				
			float newX = -(tvScreen.guiTexture.pixelInset.width / 2);
			r = tvScreen.guiTexture.pixelInset;
			r.x = newX;
			tvScreen.guiTexture.pixelInset = r;
			
			// The height is the larger of icon + 12 and text + 24, so one-line captions still fit
			// the icon.
			float newHeight = Mathf.Max(u.OffsetCoordinateByScaledHeight(48) + 12, captionSize.y + 24);
			r = tvScreen.guiTexture.pixelInset;
			r.height = newHeight;
			tvScreen.guiTexture.pixelInset = r;
			
			// Moving the transform to half the box width in viewport units puts the box's left
			// edge at screen x 0.
			float newScaledX = -tvScreen.guiTexture.pixelInset.x / Screen.width;
			Vector3 v = tvScreen.transform.position;
			v.x = newScaledX;
			tvScreen.transform.position = v;
			
			Object.Destroy(caption);
			
		}
		
		// Second state: posts the message. oldMessage keeps the unwrapped text before message is
		// replaced by its wrapped form, so NewMessage can still match the raw string on later
		// calls.
		if (messageChanged && tvScreenOpen){
			
			Object.Destroy(caption);
			
			timeSinceLastMessagePosted = 0;
			
			messageChanged = false;
			
			oldMessage = message;
			
			postActive = true;
			
			message = FormatString(message);
			
			tvScreen = GameObject.Find("TV Screen");
			
			caption = Object.Instantiate(Resources.Load("bubbles_action_pf"), new Vector3(0, 1), Quaternion.identity) as GameObject;
			caption.name = "caption";
			
			caption.AddComponent("GUIText");
			caption.guiText.material.color = messageColor;
			caption.guiText.text = message;
			caption.guiText.alignment = TextAlignment.Center;
			caption.guiText.font = Resources.Load("Fonts/LAOUI") as Font;
			caption.guiText.anchor = TextAnchor.UpperCenter;
			
			int newY = -10;
			Vector2 offset = caption.guiText.pixelOffset;
			offset.y = newY;
			caption.guiText.pixelOffset = offset;
			
			captionStyle = new GUIStyle();
			captionSize = captionStyle.CalcSize(new GUIContent(caption.guiText.text));
			
			float newWidth = Mathf.Round(captionSize.x / 2) * 2 + 28 + u.OffsetCoordinateByScaledHeight(48);
			Rect r = tvScreen.guiTexture.pixelInset;
			r.width = newWidth;
			tvScreen.guiTexture.pixelInset = r;
				
			float newX = -(tvScreen.guiTexture.pixelInset.width / 2);
			r = tvScreen.guiTexture.pixelInset;
			r.x = newX;
			tvScreen.guiTexture.pixelInset = r;
			
			// The height is stored in targetHeight rather than written to the pixel inset.
			targetHeight = (int)Mathf.Max(u.OffsetCoordinateByScaledHeight(48) + 12, captionSize.y + 24);
			
			float newScaledX = -tvScreen.guiTexture.pixelInset.x / Screen.width;
			Vector3 v = tvScreen.transform.position;
			v.x = newScaledX;
			tvScreen.transform.position = v;
			
			float newWorldX = tvScreen.transform.position.x;
			v = caption.transform.position;
			v.x = newWorldX;
			caption.transform.position = v;
			
			// Shifts the caption right of the box centre by about half the icon width, to clear
			// the icon.
			float newPixelX = 2 + u.OffsetCoordinateByScaledHeight(24);
			offset = caption.guiText.pixelOffset;
			offset.x = newPixelX;
			caption.guiText.pixelOffset = offset;
			
			// Reuses the icon object by name if one still exists, otherwise creates it with a
			// GUITexture.
			if (!icon) icon = new GameObject("icon", typeof(GUITexture));
				else icon = GameObject.Find("icon");
			
			icon.guiTexture.texture = iconTexture as Texture;
			
			int newScaledY = 1;
			v = icon.transform.position;
			v.y = newScaledY;
			icon.transform.position = v;
			
			// With a zero scale, the GUITexture's size comes only from its pixel inset, which the
			// first line of this method sets.
			icon.transform.localScale = Vector3.zero;
			
			// Removes the prefab's renderer from the caption object.
			Object.Destroy(caption.renderer);
			
		}

		#region Counting TimeSincePostCreation

		else if (postActive){
			
			timeSinceLastMessagePosted += Time.deltaTime;
			
			messageChanged = false;
			
			if (timeSinceLastMessagePosted > messageDuration){
				
				postActive = false;
				
				Object.Destroy(caption);
				
				tvScreenOpening = false;
				
				targetHeight = 0;
				
				Object.Destroy(icon);
				
			}
			
		}

		#endregion
		
	}
	
	/// <summary>
	/// Greedy word wrap on spaces. Each word gets a leading space or newline, and Remove drops the
	/// first one. "This is a test of the Emergency Broadcast System." becomes "This is a test
	/// of\nthe Emergency\nBroadcast System.". A word longer than 20 characters is placed on its own
	/// line unsplit, and empty input returns an empty string.
	/// </summary>
	public virtual string FormatString(string s) {
		
		string chars = " ";
		int maxLineLength = 20;
		string[] words = s.Split(chars[0]);
		string newString = string.Empty;
		
		int currLineLength = 0;
		
		string word = null;
		
		for (int wordIndex = 0; wordIndex < words.Length; wordIndex ++){
			
			word = words[wordIndex];
			
			// The count includes each word's separator. After a line break it restarts at the bare
			// word length.
			if (currLineLength + word.Length + 1 <= maxLineLength) {
				
				newString += " " + word;
				currLineLength += (word.Length + 1);
				
			}
			
			else {
				
				newString += "\n" + word;
				currLineLength = word.Length;
				
			}
			
		}
		
		return newString.Remove(0, 1);
		
	}
	
	public virtual void NewMessage(string incomingMessage) {
		
		// Each call overwrites the flag, so a later call with the already-posted text clears a
		// change still pending.
		messageChanged = incomingMessage != oldMessage;
		
		if (messageChanged) message = incomingMessage;
		
	}

	public virtual void NewMessage(string[] incomingMessages, int throwAway) {
		
		// The integer Random.Range excludes its upper bound, so any entry can be chosen. An empty
		// array throws.
		string newMessage = incomingMessages[Random.Range(0, incomingMessages.Length)];
		
		messageChanged = newMessage != oldMessage;
		
		if (messageChanged) message = newMessage;
		
	}
	
	public virtual void Main() {}
	
}
