using System;
using UnityEngine;

[Serializable]
public class SpriteCellOffset : MonoBehaviour
{
	public int spriteCellOffset;
	public float framesPerSecond = 10f;
	public int uvAnimationTileX = 24;//Here you can place the number of columns of your sheet.
	public int uvAnimationTileY = 1;//Here you can place the number of rows of your sheet.
	
	// Update is called once per frame
	public virtual void Update()
	{
    	// Cell index advances with game time, e.g. at 10 fps and 24 columns, time 3.5 s gives
    	// index 35, wrapped to 11.
    	int index = (int)(Time.time * framesPerSecond);
    	// repeat when exhausting all cells
    	index = index % (uvAnimationTileX * uvAnimationTileY);
	
    	// Size of every cell
    	float sizeX = 1.0f / uvAnimationTileX;
    	float sizeY = 1.0f / uvAnimationTileY;
    	Vector2 size = new Vector2(sizeX,sizeY);
	
    	// split into horizontal and vertical index
    	int uIndex = index % uvAnimationTileX;
    	int vIndex = index / uvAnimationTileX;
	
    	// build offset
    	// v coordinate is the bottom of the image in opengl so we need to invert.
    	Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
	
    	// Accessing renderer.material creates a per-object material instance, so each sprite
    	// animates independently.
    	renderer.material.SetTextureOffset ("_MainTex", offset);
    	renderer.material.SetTextureScale  ("_MainTex", size);
	}
	
	// Use this for initialization
	public virtual void Main()
	{
	}
}
