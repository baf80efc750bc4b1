/*
 * Shows an in-game time either as text on the attached GUIText or as three rotating cube hands,
 * depending on isAnalog. Update runs each frame: it creates or destroys the hands to match the
 * mode, then calls Display. In analog mode Display turns the hands by the real time elapsed since
 * the last frame; in text mode it rewrites the 12-hour text. Both modes scale real time by
 * timeMultiplier, and only the text mode adds offset.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Clock : MonoBehaviour
{
    /// <summary>
    /// Game seconds per real second. At 48, a game day of 86400 seconds passes in 1800 real
    /// seconds, which is 30 minutes.
    /// </summary>
    public int timeMultiplier = 48;
    public int offset = 25200; // seconds to offset (12 hours = 43200)
    public bool isAnalog = false;
    public int hours;
    public string minutes;
    public string seconds;
    public bool isPM;

    public GameObject hourHand;
    public GameObject minuteHand;
    public GameObject secondHand;

    public float deltaTime;
    public float newTime;
    public float oldTime;

    public virtual void Update()
    {
        // Each Clock instance has its own hands. They are rebuilt whenever the second hand is
        // missing, and destroyed when switching back to digital.
        if (isAnalog == true && !secondHand) {
            Debug.Log("Reset analog clock.");

            // Each hand is an unlit, colored cube with its collider removed. The three hands
            // differ only in color, thickness, length and starting position.
            secondHand = GameObject.CreatePrimitive(PrimitiveType.Cube);
            secondHand.name = "clock_second_hand";
            secondHand.renderer.material.mainTexture = Resources.Load("art_scrollbar_tx") as Texture;
            secondHand.renderer.material.color = Color.red;
            secondHand.renderer.material.shader = Shader.Find("Unlit/Transparent");
            secondHand.transform.localScale = new Vector3(0.1f, 1, 4);
            secondHand.transform.position = new Vector3(-3, 0, 0);
            secondHand.transform.rotation = Quaternion.identity;
            Destroy(secondHand.collider);

            minuteHand = GameObject.CreatePrimitive(PrimitiveType.Cube);
            minuteHand.name = "clock_minute_hand";
            minuteHand.renderer.material.mainTexture = Resources.Load("art_scrollbar_tx") as Texture;
            minuteHand.renderer.material.color = Color.black;
            minuteHand.renderer.material.shader = Shader.Find("Unlit/Transparent");
            minuteHand.transform.localScale = new Vector3(0.25f, 1, 4);
            minuteHand.transform.position = new Vector3(-3, -1, 0);
            minuteHand.transform.rotation = Quaternion.identity;
            Destroy(minuteHand.collider);

            hourHand = GameObject.CreatePrimitive(PrimitiveType.Cube);
            hourHand.name = "clock_hour_hand";
            hourHand.renderer.material.mainTexture = Resources.Load("art_scrollbar_tx") as Texture;
            hourHand.renderer.material.color = Color.white;
            hourHand.renderer.material.shader = Shader.Find("Unlit/Transparent");
            hourHand.transform.localScale = new Vector3(0.25f, 1, 2);
            hourHand.transform.position = new Vector3(-3, -2, 0);
            hourHand.transform.rotation = Quaternion.identity;
            Destroy(hourHand.collider);

            // The text is blanked once here because Display no longer writes it while in analog
            // mode.
            this.guiText.text = string.Empty;
            // New hands start from now, not from the last analog frame.
            oldTime = Time.realtimeSinceStartup;
        } else if (isAnalog == false && secondHand) {
            Destroy(secondHand);
            Destroy(minuteHand);
            Destroy(hourHand);
        }

        Display();
    }

    public virtual void Display()
    {
        if (isAnalog == true) {
            // The hands turn by this frame's delta instead of being set to an absolute angle, so
            // their starting identity rotation stands for zero. At 48, the second hand turns 360 /
            // 60 * 48 = 288 degrees per real second, the minute hand 4.8 and the hour hand 0.4.
            newTime = Time.realtimeSinceStartup;
            deltaTime = newTime - oldTime;
            oldTime = newTime;

            secondHand.transform.Rotate(Vector3.up * deltaTime * 360 / 60 * timeMultiplier);
            minuteHand.transform.Rotate(Vector3.up * deltaTime * 360 / 60 / 60 * timeMultiplier);
            hourHand.transform.Rotate(Vector3.up * deltaTime * 360 / 60 / 60 / 12 * timeMultiplier);
        } else {
            // Game time in seconds is real time times timeMultiplier plus offset. At 100 real
            // seconds and the defaults, that is 100 * 48 + 25200 = 30000. Then minutes =
            // floor(30000 / 60 % 60) = 20, padded to two digits.
            minutes = Mathf.FloorToInt((Time.realtimeSinceStartup * timeMultiplier + offset) / 60 % 60).ToString().PadLeft(2, '0');
            // From the same total, floor(30000 / 3600 % 24) = 8, so the text reads 8:20 AM.
            hours = Mathf.FloorToInt((Time.realtimeSinceStartup * timeMultiplier + offset) / 60 / 60 % 24);
            isPM = hours > 11;

            // Maps the 0-23 hour to 12-hour form: 0 shows as 12 AM, 12 as 12 PM and 13 as 1 PM.
            // isPM is taken from the 24-hour value before this change.
            if (hours == 0 || hours == 12)
                hours = 12;
            else 
                hours %= 12;

            this.guiText.text = hours.ToString() + ":" + minutes + " ";
            if (isPM) {
                this.guiText.text = this.guiText.text + "PM";
            } else {
                this.guiText.text = this.guiText.text + "AM";
            }
        }
    }

    public virtual void Main()
    {
        // Keeps this clock alive through scene loads and tints its text.
        DontDestroyOnLoad(this);
        this.guiText.material.color = new Color(0.282f, 0.262f, 0.106f);
    }
}
