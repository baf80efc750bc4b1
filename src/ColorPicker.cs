/*
 * Draws an immediate-mode swatch picker that writes the chosen color name into the character setup
 * held in XMLLoad.xmlHashtable. SkinActive and its four sibling methods first select which setting
 * is edited: skin, both eyes, hair, or color1 of outfit 0 or 1. While scrollBarActive is set,
 * ScrollBar builds the swatch textures once and then, on each call, draws the list, banner,
 * background and Accept and Cancel buttons. A pick writes the new name at once and raises the
 * matching change flag, and Cancel writes the saved name back. The selection, swatches and picker
 * state are static, so every instance shares them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ColorPicker
{
    public XMLLoad x = new XMLLoad();
    public Utilities u = new Utilities();
    public Composite c = new Composite();
    public Doll d = new Doll();

    /// <summary>
    /// Target selectors. Each of the five Active methods leaves exactly one of these true.
    /// ScrollBar edits the first true one in the order skin, eye, hair, outfit0, outfit1, and edits
    /// nothing if all are false.
    /// </summary>
    public static bool face_skin;
    public static bool face_eye;
    public static bool face_hair;

    public static bool outfit0;
    public static bool outfit1;

    /// <summary>
    /// scrollBarActive opens the picker, and Accept or Cancel clears it. instantiated makes
    /// ColorPickerInstantiate run only once, because nothing in this class resets it.
    /// </summary>
    public static bool scrollBarActive;
    public static bool instantiated;

    public static int numberOfSwatches;
    public static Texture2D[] swatches;

    public static GameObject colorPickerBG;
    public static GameObject colorPickerText;

    public int baseSwatchSquareSize = 80;
    public int swatchWidth = 80;
    public int swatchHeight = 80;

    /// <summary>
    /// oldSwatchName holds the stored value from before the latest differing pick, and
    /// newSwatchName holds the latest pick. Both are emptied whenever the picker is closed.
    /// </summary>
    public static Vector2 scrollPosition = Vector2.zero;
    public static string oldSwatchName = String.Empty;
    public static string newSwatchName = String.Empty;

    /// <summary>
    /// These are raised whenever a pick or Cancel writes a color. Nothing in this class clears
    /// them.
    /// </summary>
    public static bool skinColorChange;
    public static bool eyeColorChange;
    public static bool hairColorChange;
    public static bool outfitColorChange;

    public virtual void ScrollBar()
    {
        // Width and height go through the same call on the same base value, so each swatch button
        // stays square.
        swatchWidth = (int)u.OffsetCoordinateByScaledHeight(baseSwatchSquareSize);
        swatchHeight = (int)u.OffsetCoordinateByScaledHeight(baseSwatchSquareSize);

        if (scrollBarActive) {
            if (!instantiated)
                ColorPickerInstantiate();

            // The visible strip is one swatch wide plus the skin's vertical scrollbar, and 5.5
            // swatches tall, so half a swatch shows below when the list is longer. It sits a
            // scaled 20 in from the right edge and 17.5% of the screen height down.
            Vector2 sidebarSize = new Vector2(swatchWidth + GUI.skin.verticalScrollbar.fixedWidth, swatchHeight * 5.5f);
            Vector2 sidebarOffset = new Vector2(Screen.width - sidebarSize.x - u.OffsetCoordinateByScaledHeight(20), Screen.height * 0.175f);

            // The content rect is numberOfSwatches swatches tall. The returned scroll position is
            // kept in the static field so it carries over between calls.
            scrollPosition = GUI.BeginScrollView(new Rect(sidebarOffset.x, sidebarOffset.y, sidebarSize.x, sidebarSize.y), scrollPosition, new Rect(0, 0, swatchWidth, numberOfSwatches * swatchHeight));
            for (int i = 0; i < numberOfSwatches; i++) {
                if (GUI.Button(new Rect(0, swatchHeight * i, swatchWidth, swatchHeight), swatches[i])) {
                    // Swatch i's name comes from the same XML list, in the same order, that
                    // ColorPickerInstantiate used to build the button textures.
                    string pickedSwatchName = x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", i);
                    // A second click on the swatch just picked changes nothing, so oldSwatchName
                    // keeps the value that Cancel restores.
                    if (pickedSwatchName == newSwatchName)
                        continue;
                    // Each branch re-reads the currently stored value into oldSwatchName before
                    // writing. If A is picked and then B, the store already holds A when B is
                    // picked, so oldSwatchName becomes A and Cancel writes A back.
                    newSwatchName = pickedSwatchName;
                    if (face_skin) {
                        oldSwatchName = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0) as string;
                        if (newSwatchName != oldSwatchName) {
                            x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0, newSwatchName);
                            skinColorChange = true;
                        }
                    } else if (face_eye) {
                        // Eye color is read from the left eye only, but it is written to both
                        // eyes.
                        oldSwatchName = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0) as string;
                        if (newSwatchName != oldSwatchName) {
                            x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0, newSwatchName);
                            x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0, newSwatchName);
                            eyeColorChange = true;
                        }
                    } else if (face_hair) {
                        oldSwatchName = x.GetValueFromTier4(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0) as string;
                        if (newSwatchName != oldSwatchName) {
                            x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0, newSwatchName);
                            hairColorChange = true;
                        }
                    } else if (outfit0) {
                        // Outfits sit one level deeper in the table, so the five-tier accessors
                        // are used, with outfit index 0 or 1.
                        oldSwatchName = x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0) as string;
                        if (newSwatchName != oldSwatchName) {
                            x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0, newSwatchName);
                            outfitColorChange = true;
                        }
                    } else if (outfit1) {
                        oldSwatchName = x.GetValueFromTier5(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0) as string;
                        if (newSwatchName != oldSwatchName) {
                            x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0, newSwatchName);
                            outfitColorChange = true;
                        }
                    }
                }
            }
            GUI.EndScrollView();

            // Banner
            colorPickerText = GameObject.Find("colorPickerText");
            colorPickerText.guiText.text = "Pick A\nColor";
            colorPickerText.guiText.font = Resources.Load("Fonts/LAOUIB") as Font;

            GUIStyle style = new GUIStyle();
            Vector2 textSize = style.CalcSize(new GUIContent(colorPickerText.guiText.text));
            textSize.y = textSize.y * 1.25f;

            Vector2 buttonSize = new Vector2((32 + u.OffsetCoordinateByScaledHeight(32)) / 2, (32 + u.OffsetCoordinateByScaledHeight(32)) / 2);
            // The panel is 1.5 strips wide and tall enough for the strip, the banner text and
            // three button heights. Accept is placed a quarter button left of the midpoint between
            // the panel's left edge and the centered text's left edge. Cancel is placed three
            // quarters of a button left of the midpoint between the text's right edge and the
            // panel's right edge. Both sit half a button below the strip.
            Vector2 colorPickerSize = new Vector2(sidebarSize.x * 1.5f, sidebarSize.y + textSize.y + buttonSize.y * 3);
            Vector2 colorPickerOffset = new Vector2(Screen.width - colorPickerSize.x, Screen.height - sidebarOffset.y - colorPickerSize.y + textSize.y * 1.25f + 8);
            Vector2 textOffset = colorPickerText.guiText.pixelOffset;
            textOffset.x = -colorPickerSize.x / 2;
            colorPickerText.guiText.pixelOffset = textOffset;

            colorPickerBG = GameObject.Find("ui_quickselect_background_gt3");
            colorPickerBG.guiTexture.pixelInset = new Rect(colorPickerOffset.x, colorPickerOffset.y, colorPickerSize.x, colorPickerSize.y);
            colorPickerBG.guiTexture.color = new Color(0.522f, 0.522f, 0.522f);
            colorPickerBG.guiTexture.texture = Resources.Load("art_roundedRectangle2_tx") as Texture;

            // Accept
            if (GUI.Button(new Rect((colorPickerOffset.x + colorPickerOffset.x + (colorPickerSize.x - textSize.x) / 2) / 2 - buttonSize.x * 0.25f, sidebarOffset.y + sidebarSize.y + buttonSize.y / 2, buttonSize.x, buttonSize.y), Resources.Load("art_accept_button_tx") as Texture))
                scrollBarActive = false;
            // Cancel
            if (GUI.Button(new Rect((colorPickerOffset.x + colorPickerSize.x + colorPickerOffset.x + (colorPickerSize.x - textSize.x) / 2 + textSize.x) / 2 - buttonSize.x * 0.75f, sidebarOffset.y + sidebarSize.y + buttonSize.y / 2, buttonSize.x, buttonSize.y), Resources.Load("art_cancel_button_tx") as Texture)) {
                // Accept only closes the picker, keeping whatever each pick wrote. Cancel also
                // writes oldSwatchName back to the selected target when the last pick differed
                // from it. The braceless if covers the whole else-if chain below it.
                scrollBarActive = false;
                if (newSwatchName != oldSwatchName)
                    if (face_skin) {
                        x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "skinColor", 0, oldSwatchName);
                        skinColorChange = true;
                    } else if (face_eye) {
                        x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "leftEyeColor1", 0, oldSwatchName);
                        x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "rightEyeColor1", 0, oldSwatchName);
                        eyeColorChange = true;
                    } else if (face_hair) {
                        Debug.Log("hair");
                        x.SetTier4Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "hairColor", 0, oldSwatchName);
                        hairColorChange = true;
                    }
                    else if (outfit0) {
                        x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 0, "color1", 0, oldSwatchName);
                        outfitColorChange = true;
                    }
                    else if (outfit1) {
                        x.SetTier5Value(XMLLoad.xmlHashtable, "xml", 0, "char", 0, "setup", 0, "outfit", 1, "color1", 0, oldSwatchName);
                        outfitColorChange = true;
                    }
            }
        }

        // This runs on every call while the picker is closed, including right after Accept or
        // Cancel. It drops the outfit selection but keeps the face selection, swaps the background
        // to a transparent texture, blanks the banner and empties both names.
        if (!scrollBarActive) {
            outfit0 = false;
            outfit1 = false;
            if (colorPickerBG)
                colorPickerBG.guiTexture.texture = Resources.Load("transparentPixel") as Texture;
            if (colorPickerText)
                colorPickerText.guiText.text = string.Empty;
            oldSwatchName = string.Empty;
            newSwatchName = string.Empty;
        }
    }

    public virtual void ColorPickerInstantiate()
    {
        // Builds one texture per swatch. A 100x100 all-white image multiplied by the swatch's
        // color gives a solid square of that color, since white times any color is that color.
        numberOfSwatches = x.GetTier4IDCount(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch");
        
        Texture2D crushTempColorTx = new Texture2D(100, 100);
        Color[] crushTempColor = new Color[crushTempColorTx.width * crushTempColorTx.height];

        for (int i = 0; i < crushTempColorTx.width * crushTempColorTx.height; i++)
            crushTempColor[i] = Color.white;

        crushTempColorTx.SetPixels(crushTempColor);
        crushTempColorTx.Apply();

        swatches = new Texture2D[numberOfSwatches];
        for (int i = 0; i < numberOfSwatches; i++)
            swatches[i] = c.SetColorTexture(crushTempColorTx, u.GetSwatchColor(XMLLoad.xmlHashtable, x.GetNameFromTier4(XMLLoad.xmlHashtable, "xml", 0, "ui", 0, "colorpicker", 0, "swatch", i)));

        instantiated = true;
    }

    /// <summary>
    /// Each of these five selectors sets its own flag and clears the other four, so later picks and
    /// Cancel affect only that setting.
    /// </summary>
    public virtual void SkinActive()
    {
        face_skin = true;
        face_eye = false;
        face_hair = false;
        outfit0 = false;
        outfit1 = false;
    }

    public virtual void EyeActive()
    {
        face_skin = false;
        face_eye = true;
        face_hair = false;
        outfit0 = false;
        outfit1 = false;
    }

    public virtual void HairActive()
    {
        face_skin = false;
        face_eye = false;
        face_hair = true;
        outfit0 = false;
        outfit1 = false;
    }

    public virtual void Outfit0Active()
    {
        face_skin = false;
        face_eye = false;
        face_hair = false;
        outfit0 = true;
        outfit1 = false;
    }

    public virtual void Outfit1Active()
    {
        face_skin = false;
        face_eye = false;
        face_hair = false;
        outfit0 = false;
        outfit1 = true;
    }

    public virtual void Main()
    {
    }
}
