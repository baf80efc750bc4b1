/*
 * Shows one message at a time in a thought bubble, with all message state static and so shared by
 * every instance. NewMessage stores a text and flags it as changed; UpdateMessage, called
 * repeatedly, opens a post when no post is active and a change is waiting. Opening a post wraps
 * the text with FormatString, creates or reuses a "thought" text object, and sizes and places the
 * "Thought Bubble" object around it. Later calls add frame time, and once messageDuration passes
 * they destroy the text and move the bubble to x = 1. The constructors set the duration and colour
 * for everyone, defaulting to 15 seconds and black.
 */
using System;
using UnityEngine;

[Serializable]
public class Sentiment
{
	public static string oldMessage;
	public static bool messageChanged;
	public Utilities u;
	public static string message = "This is a test of the Emergency Broadcast System.";
	public static float timeSinceLastMessagePosted;
	public static bool postActive;
	public static float messageDuration;
	public static Vector2 location;
	/// <summary>
	/// An instance field that is false in every new object, so each constructor takes the else
	/// branch and creates a Utilities.
	/// </summary>
	private bool initialized;
	public static GameObject thought;
	public static GameObject thoughtBubble;
	public static Color messageColor;
	
	public Sentiment()
	{
		if(initialized)
		{
		}
		else
		{
			u = new Utilities();
			initialized = true;
		}
		
		// Static, so the most recently constructed instance sets the duration for all of them.
		messageDuration = 15f;
		messageColor = Color.black;
	}
	
	public Sentiment(float incomingMessageDuration)
	{
		if(initialized)
		{
		}
		else
		{
			u = new Utilities();
			initialized = true;
		}
		
		messageDuration = incomingMessageDuration;
		messageColor = Color.black;
	}
	
	public Sentiment(float incomingMessageDuration, Color incomingMessageColor)
	{
		if(initialized)
		{
		}
		else
		{
			u = new Utilities();
			initialized = true;
		}
		
		messageDuration = incomingMessageDuration;
		messageColor = incomingMessageColor;
	}
	
	public virtual void UpdateMessage()
	{	
		// A new post starts only when none is showing and a message is waiting.
		if(postActive == false && messageChanged)
		{
			
			timeSinceLastMessagePosted = 0;
			
			messageChanged = false;
			oldMessage = message;
			postActive = true;
	
			// Found by name once and then cached in the static.
			if(!thoughtBubble) thoughtBubble = GameObject.Find("Thought Bubble");
			float posX = 0.55f;
			
			Vector3 bubblePos = thoughtBubble.transform.position;
			// Moves the bubble to viewport x 0.55; the end of a post moves it back to 1.0.
			bubblePos.x = posX;
			thoughtBubble.transform.position = bubblePos;
			
			// Reused while it exists; it is destroyed when a post ends, so the next post creates
			// it again.
			if(!thought) thought = new GameObject("thought",typeof(GUIText));
			thought.guiText.text = FormatString(message);
			thought.transform.position = new Vector3(0.55f, 1f, 2f);
			// A starting offset of 70, replaced below once the text size is known.
			int buffer = 64 +6;
			Vector2 thoughtOffset = thought.guiText.pixelOffset;
			thoughtOffset.x = buffer;
			thought.guiText.pixelOffset = thoughtOffset;
			thought.guiText.alignment = TextAlignment.Center;
			thought.guiText.anchor = TextAnchor.MiddleCenter;
			thought.guiText.font = Resources.Load("Fonts/LAOUI_13") as Font;
			thought.guiText.material.color = messageColor;
			
			GUIStyle richTextStyle = new GUIStyle();
			// Measured with a default GUIStyle rather than the loaded font.
			Vector2 textSize = richTextStyle.CalcSize(new GUIContent(thought.guiText.text));
			
			// Width is at least 126 pixels: text 200 wide gives 236, and text 60 wide gives 126.
			float newBubbleWidth = Mathf.Max(126,textSize.x+36);
			Rect guiTextureRect = thoughtBubble.guiTexture.pixelInset;
			guiTextureRect.width = newBubbleWidth;
			thoughtBubble.guiTexture.pixelInset = guiTextureRect;
					
			// Horizontal offset is at least 70: text 200 wide gives 124.
			float newOffset = Mathf.Max(70, textSize.x/2+24);
			thoughtOffset = thought.guiText.pixelOffset;
			thoughtOffset.x = newOffset;
			thought.guiText.pixelOffset = thoughtOffset;
			
			// Height is at least 126: text 40 high gives 64, so 126 is used.
			float newBubbleHeight = Mathf.Max(126,(textSize.y*1.5f)+4);
			guiTextureRect = thoughtBubble.guiTexture.pixelInset;
			guiTextureRect.height = newBubbleHeight;
			thoughtBubble.guiTexture.pixelInset = guiTextureRect;
			
			// Moves the text up from the bubble's middle: a height of 126 gives -55.
			float newVerticalOffset = -(thoughtBubble.guiTexture.pixelInset.height/2)+8;
			thoughtOffset = thought.guiText.pixelOffset;
			thoughtOffset.y = newVerticalOffset;
			thought.guiText.pixelOffset = thoughtOffset;
			
			// Places the bubble's top edge at the top of the screen: a height of 126 on a
			// 640-pixel screen gives y ≈ 0.803.
			float bubbleY = 1f-(thoughtBubble.guiTexture.pixelInset.height/Screen.height);
			bubblePos = thoughtBubble.transform.position;
			bubblePos.y = bubbleY;
			thoughtBubble.transform.position = bubblePos;
		}
		else if(postActive)
		{
			// messageChanged is cleared on every frame of a post, so a message that arrives
			// mid-post is dropped rather than queued.
			timeSinceLastMessagePosted += Time.deltaTime;
			messageChanged = false;
			// Strictly greater, so with the default 15, the post ends on the first frame after 15
			// seconds.
			if(timeSinceLastMessagePosted>messageDuration)
			{
				postActive = false;
				if(thought)
				{
					UnityEngine.Object.Destroy(thought.guiText.material);
					UnityEngine.Object.Destroy(thought);
					float posX = 1.0f;
					Vector3 bubblePos = thoughtBubble.transform.position;
					bubblePos.x = posX;
					thoughtBubble.transform.position = bubblePos;
				}
			}
		}
	}
	
	public virtual void NewMessage(string incomingMessage)
	{
		// Compared with the last posted message, not the one still waiting, so repeating the
		// message on screen changes nothing.
		if(incomingMessage == oldMessage) 
		{
			messageChanged = false;
		}
		else
		{
			messageChanged = true;
		}
		
		if(messageChanged) 
		{
			message = incomingMessage;
		}
	}
	
	public virtual void NewMessage(string[] incomingMessages)
	{
		// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
		// be picked.
		string incomingMessage = incomingMessages[UnityEngine.Random.Range(0,incomingMessages.Length)];
		
		// Always flags a change, even when the pick equals the message already posted.
		messageChanged = true;
		message = incomingMessage;
	}
	
	// based on screen size we need to determine character count per line of text
	public virtual string FormatString(string s)
	{
		// Wraps greedily: each word costs its length plus one space. With a width of 10, "aaa bbbb
		// cc" becomes "aaa bbbb\ncc".
		string delimiter = " ";
		string[] split = s.Split(delimiter.ToCharArray());
		// Characters allowed per line, scaled from 31.
		int screenWidth = Mathf.FloorToInt(u.OffsetCoordinateByScaledHeight(31));
		string processed = string.Empty;
		int charCount = 0;
		string temp = null;
		for(int i = 0; i< split.Length; ++i)
		{
			temp = split[i];
			if(charCount+temp.Length+1 <= screenWidth)
			{
				processed += " " + temp;
				charCount += temp.Length+1;
			}
			else
			{
				processed += "\n" + temp ;
				// After a break, the count restarts at the word's length alone, without the
				// separator.
				charCount = temp.Length;
			}
		}
		// Drops the leading space or newline; an empty input gives an empty string.
		return processed.Remove(0, 1);
	}
	
	public virtual void Main()
	{
	}
}
