/*
 * Helpers for the game scripts: string tests on paths and file names, scaling of coordinates laid
 * out for a 1191 by 670 screen to the current screen and then to world space through the main
 * camera, spawn placement, and lookups into the nested XML hashtable through an XMLLoad instance.
 * The XML helpers take a tag and index for each tier, add their own final tag such as prefabname,
 * posx, color1 or uvtilex, and parse the string returned.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Utilities
{
    public XMLLoad x;
    /// <summary>
    /// First word of SystemInfo.operatingSystem, read once by the static initializer; "Mac OS X"
    /// would give "Mac".
    /// </summary>
    public static string oSID = DetermineOperatingSystem();

    public Utilities()
    {
        this.x = new XMLLoad();
    }

    /// <summary>
    /// Counts elements whose ToString contains stringPattern; fileInfo must be enumerable, or the
    /// cast throws.
    /// </summary>
    public virtual int GetResourcesCount(object fileInfo, string stringPattern)
    {
        string s = null;
        int count = 0;
        foreach (object obj in (IEnumerable)fileInfo)
        {
            s = obj.ToString();
            if (s.IndexOf(stringPattern) != -1)
            {
                count++;
            }
        }
        return count;
    }

    public virtual bool Contains(string string2Check, string pattern2LookFor)
    {
        // True whenever IndexOf finds the pattern; an empty pattern is always found.
        return ((string2Check.IndexOf(pattern2LookFor) == -1) ? 0 : 1) != 0;
    }

    public static string DetermineOperatingSystem()
    {
        string[] words = SystemInfo.operatingSystem.Split(' ');
        return words[0];
    }

    /// <summary>
    /// Backslash is used only when oSID is exactly "Windows"; any other value splits on forward
    /// slash.
    /// </summary>
    public virtual string ParseOperatingSystemPath(string oSID, string stringToBeEdited)
    {
        if (oSID == "Windows")
        {
            return GetFileNameFromPath("\\", stringToBeEdited);
        }
        else
        {
            return GetFileNameFromPath("/", stringToBeEdited);
        }
    }

    public virtual string GetFileNameFromPath(string delimiter, string stringToBeEdited)
    {
        // Splits on the delimiter's first character and returns the last piece: "Art/Char/a.png"
        // gives "a.png", a string without the delimiter comes back whole, and a trailing delimiter
        // gives an empty string.
        string[] sa = stringToBeEdited.Split(delimiter[0]);
        Debug.Log("test" + sa.GetType());
        return sa[sa.Length - 1];
    }

    public virtual string StripExtension(string fileNameWithExtension)
    {
        // Keeps the text before the first dot, so "a.b.png" gives "a" and a name without a dot is
        // unchanged.
        string[] sa = fileNameWithExtension.Split('.');
        return sa[0];
    }

    public virtual float OffsetCoordinateByScaledWidth(float coordinate)
    {
        float referenceWidth = 1191;
        // The integer width is divided by a float, so the ratio keeps fractions: on a
        // 2382-pixel-wide screen, 100 becomes 200.
        return Screen.width / referenceWidth * coordinate;
    }

    public virtual float OffsetCoordinateByScaledHeight(float coordinate)
    {
        float referenceHeight = 670;
        return Screen.height / referenceHeight * coordinate;
    }

    public virtual Vector3 ConvertGUIPointToWorldPoint(Vector3 coordinateToConvert)
    {
        // Scales x and y to the current screen first; z passes through unchanged and is the
        // distance from the camera used by ScreenToWorldPoint.
        return ConvertGUICoordinatestoWorldSpace(ScaleScreenCoordinates(coordinateToConvert));
    }

    public virtual Vector3 ScaleScreenCoordinates(Vector3 coordinateToScale)
    {
        return new Vector3(OffsetCoordinateByScaledWidth(coordinateToScale.x), OffsetCoordinateByScaledHeight(coordinateToScale.y), coordinateToScale.z);
    }

    public virtual Vector3 GetMaxScreenCoordinates()
    {
        // World position of the top-right screen corner at depth 15 from the main camera.
        return ConvertGUICoordinatestoWorldSpace(new Vector3(Screen.width, Screen.height, 15.0f));
    }

    public virtual Vector3 ConvertGUICoordinatestoWorldSpace(Vector3 coordinateToConvert)
    {
        return Camera.main.ScreenToWorldPoint(coordinateToConvert);
    }

    public virtual Vector3 GetObjectCenterFromUpperRight(Vector3 coordinate, float objectWidth, float objectHeight)
    {
        // Subtracts half the width from x and half the height from z; y is left as given.
        return new Vector3(coordinate.x - objectWidth * .5f, coordinate.y, coordinate.z - objectHeight * .5f);
    }

    public virtual Vector3 GetSpawnPoint(Vector3 coordinate, float offsetX, float offsetY, float offsetZ)
    {
        // x and z move by subtracting their offsets, while y moves by adding its offset.
        return new Vector3(coordinate.x - offsetX, coordinate.y + offsetY, coordinate.z - offsetZ);
    }

    public virtual GameObject CreateSpawnedObject(Hashtable xmlhashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, Vector3 spawnWorldPoint)
    {
        // Reads the prefabname value at tier 6, loads it as a GameObject resource and instantiates
        // it at the point with no rotation.
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(x.GetValueFromTier6(xmlhashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "prefabname", 0) as string, typeof(GameObject)), spawnWorldPoint, Quaternion.identity);
    }

    public virtual void DestroyLastSpawnedObject(GameObject lastSpawnedObject, Vector3 spawnWorldPoint)
    {
        // Destroys only when x and z match spawnWorldPoint exactly as floats; y is not compared.
        if (lastSpawnedObject != null)
            if (lastSpawnedObject.transform.position.x == spawnWorldPoint.x)
                if (lastSpawnedObject.transform.position.z == spawnWorldPoint.z)
                    UnityEngine.Object.Destroy(lastSpawnedObject);
    }

    public virtual Vector2 GetCategoryPosition(Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID, string tier6Tag, int Tier6ID)
    {
        // Only the "pos" tag reads posx and posy; any other tag returns the zero vector.
        if (tier6Tag == "pos")
        {
            float x = float.Parse(this.x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "posx", 0) as string);
            Boo.Lang.Builtins.print("coordinate 1" + x);
            float y = float.Parse(this.x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "posy", 0) as string);
            Boo.Lang.Builtins.print("coordinate 2" + y);
            return new Vector2(x, y);
        }
        return default(Vector2);
    }

    public virtual UnityScript.Lang.Array GetItemColor(Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID)
    {
        string color1 = x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "color1", 0) as string;
        string color2 = x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "color2", 0) as string;
        string primary = x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "primary", 0) as string;
        // Returned in the order color1, color2, primary, as the raw strings from the XML.
        return new UnityScript.Lang.Array(new object[]
        {
            color1, color2, primary
        });
    }

    public virtual Vector2 GetItemUVTile(Hashtable xmlHashtable, string tier1Tag, int tier1ID, string tier2Tag, int tier2ID, string tier3Tag, int tier3ID, string tier4Tag, int tier4ID, string tier5Tag, int tier5ID)
    {
        // Parses uvtilex and uvtiley as floats, giving the tile column and row as x and y.
        return new Vector2(float.Parse(x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "uvtilex", 0) as string), float.Parse(x.GetValueFromTier6(xmlHashtable, tier1Tag, tier1ID, tier2Tag, tier2ID, tier3Tag, tier3ID, tier4Tag, tier4ID, tier5Tag, tier5ID, "uvtiley", 0) as string));
    }

    public virtual Color GetSwatchColor(Hashtable xmlHashtable, string swatchName)
    {
        // Finds the swatch's index by name under xml/ui/colorpicker, then reads that swatch's red,
        // green and blue strings; Unity's Color constructor sets alpha to 1.
        int swatchID = x.GetTier4ID(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", swatchName);
        return new Color(float.Parse(x.GetValueFromTier5(xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", swatchID, "red", 0) as string), float.Parse(x.GetValueFromTier5(xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", swatchID, "green", 0) as string), float.Parse(x.GetValueFromTier5(xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", swatchID, "blue", 0) as string));
    }

    /// <summary>
    /// Returns the index of the largest value, parsing each element as an integer string, or -1 for
    /// an empty array; the strict comparison keeps the first of equal maxima, so ["3","7","7"]
    /// gives 1.
    /// </summary>
    public virtual int ArrayMax(UnityScript.Lang.Array arr)
    {
        if (arr.length == 0)
        {
            return -1;
        }
        else
        {
            int maxIndex = 0;
            int max = int.Parse(arr[0] as string);
            for (int i = 1; (i < arr.length); i++)
            {
                if ((int.Parse(arr[i] as string) > max))
                {
                    max = int.Parse(arr[i] as string);
                    maxIndex = i;
                }
            }
            return maxIndex;
        }
    }

    public virtual void Main()
    {
    }
}
