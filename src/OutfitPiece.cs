/*
 * Describes one outfit or body layer and renders its texture for a chosen cel. A constructor
 * copies the drawing flags, colors and layer, captures Doll.perspective at that moment, and sizes
 * the cel from the piece type. Precomposite builds a resource path from style, perspective, type
 * and action, loads the lines, color1 and color2 sprite sheets the flags ask for, cuts out the
 * cel, and tints and stacks them through Composite.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class OutfitPiece
{
  public string perspective;
  public string name;
  public float layer;
  public bool isOpaque;
  public Color color1;
  public Color color2;
  public bool primary;
  public string type;
  public string style;
  public string action;
  public bool hasLines;
  public bool hasColor1;
  public bool hasColor2;
  public int celWidth;
  public int celHeight;
  public int outfitCel;
  public Composite c;
  public Doll d;
  private bool initialized;

  public OutfitPiece(string inputType, string inputStyle, bool inputIsOpaque, bool inputHasLines, bool inputHasColor1, bool inputHasColor2, Color inputColor1, Color inputColor2, bool inputPrimary, float inputLayer)
  {
    // initialized starts false in every new object, so this block always runs.
    if (!initialized)
    {
      perspective = Doll.perspective;
      c = new Composite();
      d = new Doll();
      initialized = true;
    }
    type = inputType;
    style = inputStyle;
    isOpaque = inputIsOpaque;
    hasLines = inputHasLines;
    hasColor1 = inputHasColor1;
    hasColor2 = inputHasColor2;
    color1 = inputColor1;
    color2 = inputColor2;
    primary = inputPrimary;
    layer = inputLayer;
    action = "rest";
    // Branch order matters because the first match wins: "footLeft" gives 128x64, "handRight"
    // 64x64, and an unmatched type such as "armUpper" falls to the 128x256 default.
    if (type == "chest" | type == "torso")
    {
      celWidth = 256;
      celHeight = 256;
    }
    else if (type == "seat" | type == "pelvis")
    {
      celWidth = 128;
      celHeight = 128;
    }
    else if (type.Contains("foot") || type.Contains("shoe"))
    {
      celWidth = 128;
      celHeight = 64;
    }
    else if (type == "hairBack")
    {
      celWidth = 256;
      celHeight = 256;
    }
    else if (type.Contains("legLower") || type.Contains("pantLower"))
    {
      celWidth = 64;
      celHeight = 256;
    }
    else if (type.Contains("legUpper") || type.Contains("pantUpper"))
    {
      celWidth = 128;
      celHeight = 256;
    }
    else if (type.Contains("hand"))
    {
      celWidth = 64;
      celHeight = 64;
    }
    else if (type.Contains("armLower") || type.Contains("sleeveLower"))
    {
      celWidth = 64;
      celHeight = 128;
    }
    else
    {
      celWidth = 128;
      celHeight = 256;
    }
  }

  /// <summary>
  /// Same as the other constructor except that action comes from the caller instead of defaulting
  /// to "rest".
  /// </summary>
  public OutfitPiece(string inputType, string inputStyle, bool inputIsOpaque, bool inputHasLines, bool inputHasColor1, bool inputHasColor2, Color inputColor1, Color inputColor2, bool inputPrimary, float inputLayer, string inputAction)
  {
    if (!initialized)
    {
      perspective = Doll.perspective;
      c = new Composite();
      d = new Doll();
      initialized = true;
    }
    type = inputType;
    style = inputStyle;
    isOpaque = inputIsOpaque;
    hasLines = inputHasLines;
    hasColor1 = inputHasColor1;
    hasColor2 = inputHasColor2;
    color1 = inputColor1;
    color2 = inputColor2;
    primary = inputPrimary;
    layer = inputLayer;
    action = inputAction;
    if (type == "chest" | type == "torso")
    {
      celWidth = 256;
      celHeight = 256;
    }
    else if (type == "seat" | type == "pelvis")
    {
      celWidth = 128;
      celHeight = 128;
    }
    else if (type.Contains("foot") || type.Contains("shoe"))
    {
      celWidth = 128;
      celHeight = 64;
    }
    else if (type == "hairBack")
    {
      celWidth = 256;
      celHeight = 256;
    }
    else if (type.Contains("legLower") || type.Contains("pantLower"))
    {
      celWidth = 64;
      celHeight = 256;
    }
    else if (type.Contains("legUpper") || type.Contains("pantUpper"))
    {
      celWidth = 128;
      celHeight = 256;
    }
    else if (type.Contains("hand"))
    {
      celWidth = 64;
      celHeight = 64;
    }
    else if (type.Contains("armLower") || type.Contains("sleeveLower"))
    {
      celWidth = 64;
      celHeight = 128;
    }
    else
    {
      celWidth = 128;
      celHeight = 256;
    }
  }

  /// <summary>
  /// The parameter, not the field of the same name, chooses the cel, so the outfitCel field plays
  /// no part here.
  /// </summary>
  virtual public Texture2D Precomposite(int outfitCel)
  {
    Texture2D output;
    // E.g. style "tee", perspective "front", type "chest" and action "rest" give
    // "Character/tee_front_chest_rest", and the loads append a suffix such as
    // "_lines_sprite.0001".
    string path = "Character/" + style + "_" + perspective + "_" + type + "_" + action;
    if (hasLines && !hasColor1 && !hasColor2)
      output = c.GetSpriteFromSheet(Resources.Load(path + "_lines_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel);
    else if (!hasLines && hasColor1 && !hasColor2)
      output = c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color1_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color1);
    else if (!hasLines && !hasColor1 && hasColor2)
      output = c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color2_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color2);
    else if (hasLines && hasColor1 && !hasColor2)
      output = c.CompositeTwoTextures(c.GetSpriteFromSheet(Resources.Load(path + "_lines_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), c.GetSpriteFromSheet(Resources.Load(path + "_color1_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color1);
    else if (hasLines && !hasColor1 && hasColor2)
      output = c.CompositeTwoTextures(c.GetSpriteFromSheet(Resources.Load(path + "_lines_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), c.GetSpriteFromSheet(Resources.Load(path + "_color2_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color2);
    else if (!hasLines && (hasColor1 && hasColor2))
    {
      // A non-primary piece swaps its colors: the color1 sheet is tinted with color2 and the
      // color2 sheet with color1.
      if (!primary)
        output = c.OverOperator(c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color1_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color2), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color2_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color1));
      else
        output = c.OverOperator(c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color1_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color1), c.SetColorTexture(c.GetSpriteFromSheet(Resources.Load(path + "_color2_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color2));
    }
    else if (hasLines && hasColor1 && hasColor2)
      output = c.CompositeThreeTextures(c.GetSpriteFromSheet(Resources.Load(path + "_lines_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), c.GetSpriteFromSheet(Resources.Load(path + "_color1_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), c.GetSpriteFromSheet(Resources.Load(path + "_color2_sprite.0001") as Texture2D, celWidth, celHeight, outfitCel), color1, color2, primary);
    else
    {
      // Reached only when all three flags are false, and the result is then null.
      Debug.Log("Where in the heck am I?");
      output = null;
    }
    return output;
  }

  virtual public void Main()
  {
  }
}
