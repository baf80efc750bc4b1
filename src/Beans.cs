/*
 * Pulls one menu entry's settings out of the shared XMLLoad.xmlHashtable, copies them into public
 * fields and prints each one as it goes. The constructor creates turd and x and keeps what
 * turd.Fart() and x.ReturnXMLLoad() return in log and y. Main then runs its lookups one after
 * another through x. Each lookup names a path of alternating names and indices: "xml", "ui", the
 * menu, "category" and then "item" or "attributes". Almost every index is 0, so the fields
 * describe the first item of the first category. Numeric and boolean fields are parsed from the
 * returned strings.
 */
using UnityEngine;

#region System
using System;
#endregion

public class Beans : MonoBehaviour {
	public Poop turd;
	public string log;
	
	public XMLLoad x;
	public string y;
	
	/// <summary>
	/// Only the lookups that pass menu follow this field. The rest spell out "quickselect"
	/// themselves, so changing menu still leaves every item field reading the quickselect entry.
	/// </summary>
	public string menu = "quickselect";
	public int itemID;
	public string soundType = "soundcreate";
	
	public int categoryCount;
	
	public string tier4Name;
	public string tier5Name;
	public string tier4Value;
	public string tier5Value;
	
	public int categoryID;
	public string categoryTextureName;
	public int categoryTextureArrayNumber;
	public Vector2 categoryPos;
	
	public string itemName;
	public int varTier5ID;
	public int itemCount;
	public string itemTexture;
	
	public Vector2 itemPos;
	public Vector2 itemSize;
	public Vector2 itemOriginalSize;
	public int itemPoints;
	
	/// <summary>
	/// The x and y components hold the two color values parsed as integers. The z component is set
	/// to 1 only when the item's primary attribute is exactly "true".
	/// </summary>
	public Vector3 itemColor = Vector3.zero;
	public string primaryString;
	
	public int itemCredits;
	
	public string itemPack;
	
	public bool itemBurst;
	public int itemBurstDelay;
	public bool itemUnlockable;
	public string unlockableString;
	public int itemBurstFrame;
	public bool itemDieOnLastFrame;
	public string itemDieOnLastFrameString;
	
	public bool itemLoopFrames;
	
	/// <summary>
	/// Runs when the component object is created, before Main, so log, x and y are already filled
	/// when the lookups below call x.
	/// </summary>
	public Beans () {
		turd = new Poop();
		log = turd.Fart();
		x = new XMLLoad();
		y = x.ReturnXMLLoad();
	}
	
	// Use this for initialization
	void Main () {
		///Get Tier 4 ID Count
		categoryCount = x.GetTier4IDCount( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , menu , 0 , "category");
		print("categoryCount is " + categoryCount);
		
		///Get Tier 4 Entry by number
		tier4Name = x.GetNameFromTier4( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , menu , 0 , "category" , 0 );
		print("tier4Name is " + tier4Name);
		
		///Get Tier 5 Entry by number
		tier5Name = x.GetNameFromTier5( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 );
		print("tier5Name is " + tier5Name);
		
		itemID = 1;
		///Get Tier 6 Attribute value ( by name )
		tier4Value = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "attributes" , 0 , "texturename" , 0 );
		print("tier4Value is " + tier4Value);
		///Get Tier 6 Attribute value ( by value )
		tier5Value = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "texturename" , 0 );
		print("tier5Value is " + tier5Value);
		
		///Get Tier 4 ID
		categoryID = x.GetTier4ID( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , menu , 0 , "category" , "Entree" );
		print("categoryID is " + categoryID);
		
		///Get Tier 4 texturename
		categoryTextureName = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , menu , 0 , "category" , 0 , "attributes" , 0 , "texturename" , 0 );
		print("categoryTextureName " + categoryTextureName);
		
		///Get Tier 4 position
		categoryPos.x = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "attributes" , 0 , "posx" , 0 ) );
		categoryPos.y = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "attributes" , 0 , "posy" , 0 ) );
		print(categoryPos);
		
		///Get Tier 5 Entry by number
		itemName = x.GetNameFromTier5( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 );
		print("itemName is " + itemName);
		
		///Get Tier 5 ID
		varTier5ID = x.GetTier5ID( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , "Energy Drink" );
		print("varTier5ID is " + varTier5ID);
		
		///Get Tier 5 ID Count
		itemCount = x.GetTier5IDCount( XMLLoad.xmlHashtable , "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" );
		print("itemCount is " + itemCount);
		
		///Get Tier 5 texture name
		itemTexture = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "texturename" , 0 );
		print("itemTexture name is " + itemTexture);
		
		///Get Tier 5 Position
		itemPos.x = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "posx" , 0 ) );
		itemPos.y = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "posy" , 0 ) );
		print(itemPos);
		
		///Get Tier 5 Size
		itemSize.x = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "width" , 0 ) );
		itemSize.y = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "height" , 0 ) );
		print("itemSize x:" + itemSize.x + " y:" + itemSize.y);
		
		///Get Tier 5 Original Size
		itemOriginalSize.x = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "originalwidth" , 0 ) );
		itemOriginalSize.y = float.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "originalheight" , 0 ) );
		print("itemOriginalSize " + itemOriginalSize);
		
		///Get Tier 5 Points
		itemPoints = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "pointprice" , 0 ) );
		print("itemPoints is " + itemPoints);
		
		///Get Tier 5 Color Primary
		itemColor.x = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "color1" , 0 ) );
		
		///Get Tier 5 Color Secondary
		itemColor.y = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "color2" , 0 ) );
		
		///Is Item Primary or Secondary?
		primaryString = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "primary" , 0 );
		// The comparison is exact, so "True" or " true" leaves z at its earlier value, which
		// starts at 0.
		if (primaryString == "true") itemColor.z = 1;
		print("primaryString value is:" + primaryString);
		print("itemColor x:" + itemColor.x + " y:" + itemColor.y + " & z..." + itemColor.z);
		
		///Get Tier 5 Credits required
		itemCredits = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "creditprice" , 0 ) );
		print("itemCredits is " + itemCredits);
		
		///Get Tier 5 Pack
		itemPack = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "pack" , 0 );
		print("itemPack name is " + itemPack);
		
		///Get Tier 5 bursts at designated frames
		itemBurst = bool.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "burst" , 0) );
		print("itemBurst is " + itemBurst);
		
		itemBurstDelay = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "burstdelay" , 0) );
		print("itemBurstDelay is " + itemBurstDelay);
		unlockableString = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "unlockable" , 0) ;
		// This only ever sets the flag to true. If Main runs again, an earlier true is never
		// cleared here.
		if (unlockableString == "true") itemUnlockable = true;
		print("itemUnlockable " + itemUnlockable);
		print("UnlockableString " + unlockableString);
		
		/// Get Tier 5 burst on a particular frame
		itemBurstFrame = int.Parse( (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "burstframe" , 0) );
		print("itemBurstFrame is " + itemBurstFrame);
		
		/// Get Tier 5 die on the last frame
		print("itemDieOnLastFrame " + itemDieOnLastFrame);
		itemDieOnLastFrameString = (string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "dieonlastframe" , 0) ;
		if (itemDieOnLastFrameString == "true") itemDieOnLastFrame = true;
		print("itemDieOnLastFrame " + itemDieOnLastFrame);
		print("itemDieOnLastFrameString " + itemDieOnLastFrameString);
		
		/// Get Tier 5 loop frames
		if ((string)x.GetValueFromTier6( XMLLoad.xmlHashtable ,  "xml" , 0 , "ui" , 0 , "quickselect" , 0 , "category" , 0 , "item" , 0 , "loopframes" , 0) == "true") itemLoopFrames = true;
		print("itemLoopFrames " + itemLoopFrames);
		
	}
	
}
