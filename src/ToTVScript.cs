/*
 * Shows the TV splash screen, composites the character seen from the back on the first frame and
 * marks preloading done on the second, then loads the "tv" scene once preloading is done and the
 * player has tapped anywhere. OnGUI's full-screen button latches buttonPushed, so an early tap is
 * acted on when preloaded turns true.
 */
using System;
using UnityEngine;

/************************
Summary
*************************

Loads the tv game

*/

[System.Serializable]
public class ToTVScript : MonoBehaviour
{
    public Doll d;
    public Utilities u;
    public GameObject bgImage;
    public int iteration;
    public bool preloaded;
    public bool buttonPushed;
    public GameObject popup;

    public ToTVScript()
    {
        this.iteration = 1;
    }

    public virtual void Start()
    {
        PlayerPrefs.SetString("Level", Application.loadedLevelName);
        this.bgImage = GameObject.Find("Background Image");
        this.bgImage.guiTexture.texture = Resources.Load("art_tv_splash_tx") as Texture2D;
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty))
            this.buttonPushed = true;
    }

    public virtual void Update()
    {
        d = new Doll();
        u = new Utilities();
        Doll.perspective = "back";
        if (!this.preloaded)
        {
            if (this.iteration == 1)
            {
                // CompositeBody runs only on frame 1, with the back perspective set just above.
                this.d.CompositeBody();
            }
            else
            {
                // Any frame after the first ends preloading, so the scene can load from frame 2
                // onward.
                this.preloaded = true;
            }
        }
        if (preloaded && this.buttonPushed)
        {
            Application.LoadLevel("tv");

        }
        this.iteration += 1;
    }
    public virtual void Main()
    {
    }


}
