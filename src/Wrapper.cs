/*
 * Copies the character setup stored in XMLLoad.xmlHashtable, along with Doll.tofuPoints, into
 * plain fields when constructed, and restore writes that copy back. Each style or colour field
 * matches the one value of the same name under xml[0]/char[0]/setup[0]. Outfits are packed into
 * strings of five underscore-separated parts, so one array holds each outfit's name and four
 * properties. Constructing a Wrapper before edits and calling restore later undoes changes to
 * these values, and it also drops any outfits added in between.
 */
using UnityEngine;

[System.Serializable]
public class Wrapper {
	/// <summary>
	/// Each of these fields holds the string at index 0 of the setup child with the same name. A
	/// missing or non-string value becomes null through the as-cast.
	/// </summary>
	public string headShapeStyle;
	public string skinColor;
	public string mouthStyle;
	public string leftEyeStyle;
	public string leftEyeColor1;
	public string leftEyeColor2;
	public string leftEyePrimaryColor;
	public string rightEyeStyle;
	public string rightEyeColor1;
	public string rightEyeColor2;
	public string rightEyePrimaryColor;
	public string leftEyebrowStyle;
	public string rightEyebrowStyle;
	public string hairStyle;
	public string hairColor;
	/// <summary>
	/// Each entry has the form "name_color1_color2_primary_layer", for example
	/// "shirt_red_blue_1_2".
	/// </summary>
	public string[] outfits;
	/// <summary>
	/// A copy of Doll's static counter taken at construction time.
	/// </summary>
	public int tofuPoints;
	
	public Wrapper ()
	{
		XMLLoad x = new XMLLoad();
		Doll d = new Doll ();
		// Every read follows the same path: xml index 0, then char 0, then setup 0, then the named
		// child at index 0.
		headShapeStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "headShapeStyle", 0) as string;
		skinColor = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string;
		mouthStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "mouthStyle", 0) as string;
		leftEyeStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeStyle", 0) as string;
		leftEyeColor1 = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0) as string;
		leftEyeColor2 = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor2", 0) as string;
		leftEyePrimaryColor = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyePrimaryColor", 0) as string;
		rightEyeStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeStyle", 0) as string;
		rightEyeColor1 = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0) as string;
		rightEyeColor2 = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor2", 0) as string;
		rightEyePrimaryColor = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyePrimaryColor", 0) as string;
		leftEyebrowStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyebrowStyle", 0) as string;
		rightEyebrowStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyebrowStyle", 0) as string;
		hairStyle = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairStyle", 0) as string;
		hairColor = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0) as string;
		tofuPoints = Doll.tofuPoints;
		// The number of outfit children under setup sets the array size. With zero outfits, the
		// array is empty and the loop does not run.
		int outfitCount = x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit");
		outfits = new string[outfitCount];
		for (int i = 0; i < outfitCount; i++) {
			// The outfit node's name comes first, and then its four child values are appended,
			// each after an underscore. A null value appends only "_", so the entry still splits
			// into five parts.
			outfits[i] = x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i);
			outfits[i] += "_" + (x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color1", 0) as string);
			outfits[i] += "_" + (x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color2", 0) as string);
			outfits[i] += "_" + (x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "primary", 0) as string);
			outfits[i] += "_" + (x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "layer", 0) as string);
		}
							
	}
	
	/// <summary>
	/// Writes the snapshot back to the shared hashtable. It sets scalar values first, then
	/// tofuPoints, then rewrites outfits by index, and finally trims the outfit list to the
	/// snapshot's length.
	/// </summary>
	public virtual void restore ()
	{
		XMLLoad x = new XMLLoad();
		Doll d = new Doll ();
		// Each SetTier4Value call writes into the static XMLLoad.xmlHashtable, so the restored
		// values are seen by every other reader of it.
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "headShapeStyle", 0, headShapeStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0, skinColor);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "mouthStyle", 0, mouthStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeStyle", 0, leftEyeStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0, leftEyeColor1);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor2", 0, leftEyeColor2);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyePrimaryColor", 0, leftEyePrimaryColor);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeStyle", 0, rightEyeStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0, rightEyeColor1);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor2", 0, rightEyeColor2);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyePrimaryColor", 0, rightEyePrimaryColor);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyebrowStyle", 0, leftEyebrowStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyebrowStyle", 0, rightEyebrowStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairStyle", 0, hairStyle);
		x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0, hairColor);
		Doll.tofuPoints = tofuPoints;
		string[] tempWords = new string[5];
		// Outfit entries are written by index from 0 to outfits.Length minus 1. An outfit the
		// hashtable holds past that count was added after the snapshot and is dropped below.
		for (int i = 0; i < outfits.Length; i++) {
			// Split relies on no part containing an underscore. Otherwise later parts shift:
			// "shirt_red_blue_1_2" gives five parts in the expected order.
			tempWords = outfits[i].Split('_');
			// This overwrites whichever outfit now sits at index i with the snapshot's name and
			// values.
			x.SetTier4Name(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, tempWords[0]);
			x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color1", 0, tempWords[1]);
			x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "color2", 0, tempWords[2]);
			x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "primary", 0, tempWords[3]);
			x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", i, "layer", 0, tempWords[4]);
		}
		// The casts walk the same xml/char/setup path to reach the outfit node list itself, which
		// the Tier helpers do not return.
		XMLNodeList setupOutfits = (XMLNodeList) ((XMLNode) ((XMLNodeList) ((XMLNode) ((XMLNodeList) ((XMLNode) ((XMLNodeList) XMLLoad.xmlHashtable["xml"])[0])["char"])[0])["setup"])[0])["outfit"];
		// Example: a snapshot of 3 outfits and a list of 5 gives RemoveRange(3, 2). The list must
		// hold at least as many entries as the snapshot, because the count passed to RemoveRange
		// cannot be negative.
		setupOutfits.RemoveRange(outfits.Length, setupOutfits.Count - outfits.Length);
	}
	
	public virtual void Main ()
	{					
	}
}
