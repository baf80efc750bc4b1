using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Caption bubble. All of its state is static, so every instance shares one message, one bubble and
/// one timer. Only the constructors' duration and colour are per call.
/// </summary>
public class Television {
	
	public static string message = "This is a test of the Emergency Broadcast System.";
	public static string oldMessage;
	public static bool messageChanged;

	public Utilities u;

	public static float timeSinceLastMessagePosted;
	public static bool postActive;
	public static float messageDuration;
	
	public static UnityEngine.Vector2 location;

	public static UnityEngine.GameObject caption;

	public static UnityEngine.Color messageColor;
	public static bool tvScreenOpen;
	public static bool tvScreenOpening;
	
	public static int targetHeight;
	public static UnityEngine.Texture2D iconTexture;
	
	public UnityEngine.GUIStyle captionStyle;
	public UnityEngine.Vector2 captionSize;
	
	public static UnityEngine.GameObject tvScreen;
	public static UnityEngine.GameObject icon;
	
	public Television() {
		
		u = new Utilities();
		
		messageDuration = 10f;
		messageColor = UnityEngine.Color.green;
		
	}
	
	public Television(float incomingMessageDuration) {
		
		u = new Utilities();
		
		messageDuration = incomingMessageDuration;
		messageColor = UnityEngine.Color.black;
		
	}
	
	public Television(float incomingMessageDuration, UnityEngine.Color incomingMessageColor) {
		
		u = new Utilities();
		
		messageDuration = incomingMessageDuration;
		messageColor = incomingMessageColor;
		
	}
	
	public virtual void UpdateMessage() {

		// The icon is kept vertically centred in the bubble, inset 4 px from its left edge.
		if (icon && tvScreen) icon.guiTexture.pixelInset = new UnityEngine.Rect(4, -(u.OffsetCoordinateByScaledHeight(48) + (tvScreen.guiTexture.pixelInset.height - u.OffsetCoordinateByScaledHeight(48))/2), u.OffsetCoordinateByScaledHeight(48), u.OffsetCoordinateByScaledHeight(48));

		// First pass: a temporary caption is created only to measure the text, and the TV screen
		// is resized to fit it. Something outside this code has to set tvScreenOpen before the
		// message is posted.
		if (messageChanged && !tvScreenOpen && !tvScreenOpening){
			
			tvScreenOpening = true;
			tvScreen = UnityEngine.GameObject.Find("TV Screen");
			
			caption = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("bubbles_action_pf"), new UnityEngine.Vector3(0, 1), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			
			caption.AddComponent("GUIText");
			caption.guiText.text = FormatString(message);
			caption.guiText.font = UnityEngine.Resources.Load("Fonts/LAOUI") as UnityEngine.Font;
			captionStyle = new UnityEngine.GUIStyle();
			captionSize = captionStyle.CalcSize(new UnityEngine.GUIContent(caption.guiText.text));
			
			// The width is the text width rounded to an even number, plus 28 px padding and room
			// for the 48-unit icon. For example, 101 px of text becomes 102 + 28 + icon.
			float newWidth = UnityEngine.Mathf.Round(captionSize.x / 2) * 2 + 28 + u.OffsetCoordinateByScaledHeight(48);
			UnityEngine.Rect r;
			r = tvScreen.guiTexture.pixelInset;
			r.width = newWidth;
			tvScreen.guiTexture.pixelInset = r;
				
			// A negative x equal to half the width centres the inset on the transform. The
			// transform is then moved by the same amount in screen fraction.
			float newX = -(tvScreen.guiTexture.pixelInset.width / 2);
			r = tvScreen.guiTexture.pixelInset;
			r.x = newX;
			tvScreen.guiTexture.pixelInset = r;
			
			// The height fits the text plus 24 px, but is never less than the icon plus 12 px.
			float newHeight = UnityEngine.Mathf.Max(u.OffsetCoordinateByScaledHeight(48) + 12, captionSize.y + 24);
			r = tvScreen.guiTexture.pixelInset;
			r.height = newHeight;
			tvScreen.guiTexture.pixelInset = r;
			
			float newScaledX = -tvScreen.guiTexture.pixelInset.x / UnityEngine.Screen.width;
			UnityEngine.Vector3 v;
			v = tvScreen.transform.position;
			v.x = newScaledX;
			tvScreen.transform.position = v;
			
			UnityEngine.Object.Destroy(caption);
			
		}
		
		if (messageChanged && tvScreenOpen){
			
			UnityEngine.Object.Destroy(caption);
			
			timeSinceLastMessagePosted = 0;
			
			messageChanged = false;
			
			oldMessage = message;
			
			postActive = true;
			
			// Keep oldMessage as the unformatted text, so NewMessage's comparison isn't thrown off
			// by the inserted line breaks.
			message = FormatString(message);
			
			tvScreen = UnityEngine.GameObject.Find("TV Screen");
			
			caption = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("bubbles_action_pf"), new UnityEngine.Vector3(0, 1), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			caption.name = "caption";
			
			caption.AddComponent("GUIText");
			caption.guiText.material.color = messageColor;
			caption.guiText.text = message;
			caption.guiText.alignment = UnityEngine.TextAlignment.Center;
			caption.guiText.font = UnityEngine.Resources.Load("Fonts/LAOUI") as UnityEngine.Font;
			caption.guiText.anchor = UnityEngine.TextAnchor.UpperCenter;
			
			int newY = -10;
			UnityEngine.Vector2 offset;
			offset = caption.guiText.pixelOffset;
			offset.y = newY;
			caption.guiText.pixelOffset = offset;
			
			captionStyle = new UnityEngine.GUIStyle();
			captionSize = captionStyle.CalcSize(new UnityEngine.GUIContent(caption.guiText.text));
			
			float newWidth = UnityEngine.Mathf.Round(captionSize.x / 2) * 2 + 28 + u.OffsetCoordinateByScaledHeight(48);
			UnityEngine.Rect r;
			r = tvScreen.guiTexture.pixelInset;
			r.width = newWidth;
			tvScreen.guiTexture.pixelInset = r;
				
			float newX = -(tvScreen.guiTexture.pixelInset.width / 2);
			r = tvScreen.guiTexture.pixelInset;
			r.x = newX;
			tvScreen.guiTexture.pixelInset = r;
			
			// Only targetHeight is set here, and the height itself isn't changed. Zero scale keeps
			// the icon hidden at first.
			targetHeight = (int)UnityEngine.Mathf.Max(u.OffsetCoordinateByScaledHeight(48) + 12, captionSize.y + 24);
			
			float newScaledX = -tvScreen.guiTexture.pixelInset.x / UnityEngine.Screen.width;
			UnityEngine.Vector3 v;
			v = tvScreen.transform.position;
			v.x = newScaledX;
			tvScreen.transform.position = v;
			
			float newWorldX = tvScreen.transform.position.x;
			v = caption.transform.position;
			v.x = newWorldX;
			caption.transform.position = v;
			
			float newPixelX = 2 + u.OffsetCoordinateByScaledHeight(24);
			offset = caption.guiText.pixelOffset;
			offset.x = newPixelX;
			caption.guiText.pixelOffset = offset;
			
			if (!icon) icon = new UnityEngine.GameObject("icon", typeof(UnityEngine.GUITexture));
				else icon = UnityEngine.GameObject.Find("icon");
			
			icon.guiTexture.texture = iconTexture as UnityEngine.Texture;
			
			int newScaledY = 1;
			v = icon.transform.position;
			v.y = newScaledY;
			icon.transform.position = v;
			
			icon.transform.localScale = UnityEngine.Vector3.zero;
			
			UnityEngine.Object.Destroy(caption.renderer);
			
		}

		#region Counting TimeSincePostCreation

		else if (postActive){
			
			timeSinceLastMessagePosted += UnityEngine.Time.deltaTime;
			
			// Repeat messages are ignored while a post is showing. After messageDuration seconds
			// the bubble and icon are destroyed.
			messageChanged = false;
			
			if (timeSinceLastMessagePosted > messageDuration){
				
				postActive = false;
				
				UnityEngine.Object.Destroy(caption);
				
				tvScreenOpening = false;
				
				targetHeight = 0;
				
				UnityEngine.Object.Destroy(icon);
				
			}
			
		}

		#endregion
		
	}
	
	/// <summary>
	/// Greedy wrap at 20 characters, counting each word with its leading space. A word longer than
	/// 20 stays on its own line unbroken. The leading space or newline is removed at the end.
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
		
		// A message equal to the last one posted doesn't reopen the bubble.
		messageChanged = incomingMessage != oldMessage;
		
		if (messageChanged) message = incomingMessage;
		
	}

	/// <summary>
	/// Picks one message at random. The int argument is unused and only makes this overload's
	/// signature different. An empty array throws.
	/// </summary>
	public virtual void NewMessage(string[] incomingMessages, int throwAway) {
		
		string newMessage = incomingMessages[UnityEngine.Random.Range(0, incomingMessages.Length)];
		
		messageChanged = newMessage != oldMessage;
		
		if (messageChanged) message = newMessage;
		
	}
	
	public virtual void Main() {}
	
}
