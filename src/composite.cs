/*
 * Builds and edits Texture2D images on the CPU through GetPixels and SetPixels. It tints images by
 * a color, stacks layers with alpha blending, cuts and places grid cells on a sprite sheet, and
 * pads an image to a larger size. The two- and three-layer composites tint the lower layers, stack
 * them with OverOperator, destroy the intermediates and return only the final texture.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Composite
{
    public virtual Texture2D CompositeTwoTextures(Texture2D image1, Texture2D image2, Color swatch)
    {
        // The tinted copy of image2 is the lower layer, and image1 goes over it unchanged. The
        // copy is destroyed once it has been blended.
        Texture2D image2WithColor = SetColorTexture(image2, swatch);
        Texture2D result = OverOperator(image1, image2WithColor);
        UnityEngine.Object.Destroy(image2WithColor);
        return result;
    }

    public virtual Texture2D CompositeThreeTextures(Texture2D image1, Texture2D image2, Texture2D image3, Color swatch1, Color swatch2, bool primary)
    {
        Texture2D image2WithPrimarySwatch = null;
        Texture2D image3WithSecondarySwatch = null;

        // primary chooses which swatch tints which layer. True gives image2 swatch1 and image3
        // swatch2, and false swaps them.
        if (primary) {
            image2WithPrimarySwatch = SetColorTexture(image2, swatch1);
            image3WithSecondarySwatch = SetColorTexture(image3, swatch2);
        } else {
            image2WithPrimarySwatch = SetColorTexture(image2, swatch2);
            image3WithSecondarySwatch = SetColorTexture(image3, swatch1);
        }

        // image2 is placed over image3 first, then image1 over that pair, so image1 ends up on
        // top.
        Texture2D lowerLayers = OverOperator(image2WithPrimarySwatch, image3WithSecondarySwatch);
        Texture2D result = OverOperator(image1, lowerLayers);
        UnityEngine.Object.Destroy(image2WithPrimarySwatch);
        UnityEngine.Object.Destroy(image3WithSecondarySwatch);
        UnityEngine.Object.Destroy(lowerLayers);
        return result;
    }

    public virtual Texture2D SetColorTexture(Texture2D image, Color swatch)
    {
        // Multiplying two Colors multiplies each channel, alpha included. A white pixel therefore
        // becomes the swatch, and a fully transparent pixel stays transparent.
        Color[] colorPixels = image.GetPixels();

        for (int index = 0; index < colorPixels.Length; index++)
            colorPixels[index] = colorPixels[index] * swatch;

        Texture2D texture = new Texture2D(image.width, image.height);
        texture.SetPixels(colorPixels);
        texture.Apply();

        return texture;
    }

    public virtual Texture2D OverOperator(Texture2D texture1, Texture2D texture2) => OverOperator(texture1, texture2, Vector2.zero);

    public virtual Texture2D OverOperator(Texture2D texture1, Texture2D texture2, Vector2 offset)
    {
        Color[] pixels1 = texture1.GetPixels();

        Color[] pixels2 = texture2.GetPixels();

        // The result is large enough for texture2 at the origin and texture1 shifted by offset.
        // For example, a 64x64 texture1, a 32x32 texture2 and offset (10, -5) give a width of
        // max(64, 74, 32, 22) = 74 and a height of max(64, 59, 32, 37) = 64.
        Texture2D resultTexture = new Texture2D((int)Mathf.Max(new float[]{texture1.width, texture1.width + offset.x, texture2.width, texture2.width - offset.x}), (int)Mathf.Max(new float[]{texture1.height, texture1.height + offset.y, texture2.height, texture2.height - offset.y}));

        Color[] resultPixels = new Color[resultTexture.width * resultTexture.height];

        Vector2 texture1Offset = new Vector2(offset.x, offset.y);
        Vector2 texture2Offset = Vector2.zero;
        // A negative offset component is moved onto texture2 instead, so neither texture starts
        // below zero. With offset y = -5, texture1 starts at row 0 and texture2 at row 5.
        if (!(texture1Offset.x >= 0)) {
            texture2Offset.x = texture2Offset.x - texture1Offset.x;
            texture1Offset.x = 0;
        }
        if (!(texture1Offset.y >= 0)) {
            texture2Offset.y = texture2Offset.y - texture1Offset.y;
            texture1Offset.y = 0;
        }

        int pixelTransferred;
        int pixelX;
        int pixelY;
        int counter;
        // Copies texture1 into a result-sized buffer at its offset and leaves everything else
        // clear. counter is row r, column c of the row-major result, and the source index reduces
        // to (r - offset y) * texture1.width + (c - offset x).
        for (counter = 0; counter < resultPixels.Length; counter = counter + 1)
            if (counter < resultTexture.width * texture1Offset.y) {
                resultPixels[counter] = Color.clear;
            } else if (counter >= resultTexture.width * (texture1Offset.y + texture1.height)) {
                resultPixels[counter] = Color.clear;
            } else if (counter % resultTexture.width < texture1Offset.x) {
                resultPixels[counter] = Color.clear;
            } else if (counter % resultTexture.width >= texture1Offset.x + texture1.width) {
                resultPixels[counter] = Color.clear;
            } else {
                pixelY = (int)((counter - counter % resultTexture.width) / resultTexture.width - texture1Offset.y);
                pixelX = resultTexture.width - texture1.width;

                pixelTransferred = (int)(counter - texture1Offset.x - resultTexture.width * texture1Offset.y - pixelY * pixelX);

                resultPixels[counter] = pixels1[pixelTransferred];
            }

        Color[] texture2Pixels = new Color[resultTexture.width * resultTexture.height];

        int counter2;
        int pixelTransferred2;
        for (counter2 = 0; counter2 < texture2Pixels.Length; counter2 = counter2 + 1)
            if (counter2 < resultTexture.width * texture2Offset.y) {
                texture2Pixels[counter2] = Color.clear;
            } else if (counter2 >= resultTexture.width * (texture2Offset.y + texture2.height)) {
                texture2Pixels[counter2] = Color.clear;
            } else if (counter2 % resultTexture.width < texture2Offset.x) {
                texture2Pixels[counter2] = Color.clear;
            } else if (counter2 % resultTexture.width >= texture2Offset.x + texture2.width) {
                texture2Pixels[counter2] = Color.clear;
            } else {
                pixelTransferred2 = (int)(counter2 - texture2Offset.x - resultTexture.width * texture2Offset.y - ((counter2 - counter2 % resultTexture.width) / resultTexture.width - texture2Offset.y) * (resultTexture.width - texture2.width));
                texture2Pixels[counter2] = pixels2[pixelTransferred2];
            }

        Color blended = new Color();

        float multipliedColor;
        for (int count = 0; count < resultPixels.Length; count++) {
            // This is the Porter-Duff "over" operation with texture1 as the source on top. Where
            // both alphas are 0, blended.a is 0, the divisions give NaN, and the pixel is made clear.
            blended.a = resultPixels[count].a + texture2Pixels[count].a * (1 - resultPixels[count].a);

            // For example, a top pixel with alpha 0.5 and red 1 over a bottom pixel with alpha 1
            // and red 0 gives alpha 0.5 + 1 * 0.5 = 1 and red (0 + 0.5 * (1 - 0)) / 1 = 0.5.
            multipliedColor = texture2Pixels[count].r * texture2Pixels[count].a;
            blended.r = (multipliedColor + resultPixels[count].a * (resultPixels[count].r - multipliedColor)) / blended.a;

            multipliedColor = texture2Pixels[count].g * texture2Pixels[count].a;
            blended.g = (multipliedColor + resultPixels[count].a * (resultPixels[count].g - multipliedColor)) / blended.a;

            multipliedColor = texture2Pixels[count].b * texture2Pixels[count].a;
            blended.b = (multipliedColor + resultPixels[count].a * (resultPixels[count].b - multipliedColor)) / blended.a;
            if (blended.a == 0)
                blended = Color.clear;

            // texture2Pixels is reused as the output buffer.
            texture2Pixels[count] = blended;
        }

        resultTexture.SetPixels(texture2Pixels);
        resultTexture.Apply();

        return resultTexture;
    }

    public virtual Texture2D GetSpriteFromSheet(Texture2D spriteSheet, int blockWidth, int blockHeight, int position)
    {
        // Cells are numbered left to right, starting from the top row. Integer division drops any
        // partial column or row at the sheet's edge.
        int maxColumns = spriteSheet.width / blockWidth;
        int maxRows = spriteSheet.height / blockHeight;

        // GetPixels counts y from the bottom, so the row is flipped. For example, a 256x256 sheet
        // with 64x64 cells has 4 columns and 4 rows. Position 5 is column 1, row 1 from the top,
        // so it is read at x = 64, y = (3 - 1) * 64 = 128.
        Color[] subSprite = spriteSheet.GetPixels(position % maxColumns * blockWidth, ((maxRows - 1) - ((position - position % maxColumns) / maxColumns)) * blockHeight, blockWidth, blockHeight);

        Texture2D resultSprite = new Texture2D(blockWidth, blockHeight);
        resultSprite.SetPixels(subSprite);
        resultSprite.Apply();

        return resultSprite;
    }

    public virtual Texture2D SetSpriteOnSheet(Texture2D spriteSheet, int blockWidth, int blockHeight, int position, Texture2D newSprite) => SetSpriteOnSheet(spriteSheet, blockWidth, blockHeight, position, newSprite, 1024);

    public virtual Texture2D SetSpriteOnSheet(Texture2D spriteSheet, int blockWidth, int blockHeight, int position, Texture2D newSprite, int incomingMaxColumns)
    {
        int incomingColumns = incomingMaxColumns / blockWidth;
        // The sheet grows right and down as needed to fit the cell. For example, with a 128x64
        // sheet, 64-pixel cells and the default 1024 (16 columns), position 17 is column 1, row 1,
        // so the result is 128x128.
        Texture2D resultSprite = new Texture2D(Mathf.Max(spriteSheet.width, (position % incomingColumns + 1) * blockWidth), Mathf.Max(spriteSheet.height, ((position - position % incomingColumns) / incomingColumns + 1) * blockHeight));
        // Rows are counted on the grown sheet, from its top.
        int maxRows = resultSprite.height / blockHeight;
        // The old sheet is copied to the top-left corner, here at y = 128 - 64 = 64, so existing
        // cells keep their top-based positions. The new cell then lands at x = 64, y = (2 - 1 - 1)
        // * 64 = 0.
        resultSprite.SetPixels(0, resultSprite.height - spriteSheet.height, spriteSheet.width, spriteSheet.height, spriteSheet.GetPixels());
        resultSprite.SetPixels(position % incomingColumns * blockWidth, ((maxRows - 1) - ((position - position % incomingColumns) / incomingColumns)) * blockHeight, blockWidth, blockHeight, newSprite.GetPixels());
        resultSprite.Apply();

        return resultSprite;
    }

    public virtual Texture2D ResizeTexture(Texture2D oldTexture, int desiredWidth, int desiredHeight) => ResizeTexture(oldTexture, desiredWidth, desiredHeight, 0);

    public virtual Texture2D ResizeTexture(Texture2D oldTexture, int desiredWidth, int desiredHeight, int offset)
    {
        Texture2D texture;
        // This method never shrinks. A texture larger than the target in either dimension gives
        // null, and an exact fit returns the input itself, so destroying the result also destroys
        // the input.
        if (oldTexture.width > desiredWidth || oldTexture.height > desiredHeight) texture = null;
        else if (oldTexture.width == desiredWidth && oldTexture.height == desiredHeight) texture = oldTexture;
        else {
            Texture2D newTexture = new Texture2D(desiredWidth, desiredHeight);
            Color[] clearColors = new Color[desiredWidth * desiredHeight];
            for (int i = 0; i < clearColors.Length; i++)
                clearColors[i] = Color.clear;
            newTexture.SetPixels(0, 0, desiredWidth, desiredHeight, clearColors);
            // Centers the old image on a clear canvas, with offset shifting it horizontally, and
            // odd margins round down. For example, 30x20 placed into 64x64 lands at x = 17, y =
            // 22.
            newTexture.SetPixels((desiredWidth - oldTexture.width) / 2 + offset, (desiredHeight - oldTexture.height) / 2, oldTexture.width, oldTexture.height, oldTexture.GetPixels());
            newTexture.Apply();
            texture = newTexture;
        }

        return texture;
    }

    public virtual void Main()
    {
    }
}
