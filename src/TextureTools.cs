/*
 * Extension methods that resample a texture to a target size with bilinear sampling and return a
 * new texture. Both work out a virtual scaled size for the source and map each target pixel to a
 * UV in it. ScaleTexture reads from the corner of that scaled image or, when forced, stretches the
 * source to fit. ScaleTextureAndReadCenter reads a window centered in the scaled image.
 */
using UnityEngine;

public static class TextureTools
{
    public static Texture2D ScaleTexture(this Texture2D orginalTexture, int targetWidth, int targetHeight, bool force = false)
    {
        // Unless forced, the source's shorter side maps to its target and the other side keeps the
        // aspect ratio. Example: a 200×100 source scaled to 50×50 gives a virtual 100×50, so only
        // the left half of the source is sampled.
        var orginalWidth = force || orginalTexture.width <= orginalTexture.height ? targetWidth : targetHeight / (float)orginalTexture.height * orginalTexture.width;
        var orginalHeight = force || orginalTexture.width > orginalTexture.height ? targetHeight : targetWidth / (float)orginalTexture.width * orginalTexture.height;

        var newTexture = new Texture2D(targetWidth, targetHeight, orginalTexture.format, false);

        for (var textureY = 0; textureY < targetHeight; textureY++)
        {
            for (var textureX = 0; textureX < targetWidth; textureX++)
            {
                // The sampled row and the written row both count down from the top, so the image
                // keeps its orientation.
                var texturePoint = orginalTexture.GetPixelBilinear(textureX / orginalWidth, (orginalHeight - textureY) / orginalHeight);
                newTexture.SetPixel(textureX, (targetHeight - textureY), texturePoint);
            }
        }

        // Apply pushes the SetPixel results into the texture; without it they would not show when
        // rendered.
        newTexture.Apply();

        return newTexture;
    }

    public static Texture2D ScaleTextureAndReadCenter(this Texture2D orginalTexture, int targetWidth, int targetHeight)
    {
        var orginalWidth = orginalTexture.width <= orginalTexture.height ? targetWidth : targetHeight / (float)orginalTexture.height * orginalTexture.width;
        var orginalHeight = orginalTexture.width > orginalTexture.height ? targetHeight : targetWidth / (float)orginalTexture.width * orginalTexture.height;

        var newTexture = new Texture2D(targetWidth, targetHeight, orginalTexture.format, false);

        // Centers the target window in the virtual image: for 200×100 to 50×50, xOffset is
        // (100-50)/2=25, so u runs from 0.25 to 0.74 and the middle half of the width is kept.
        var xOffset = (orginalWidth - targetWidth) / 2;
        var yOffset = (orginalHeight - targetHeight) / 2;

        for (var textureY = 0; textureY < targetHeight; textureY++)
        {
            for (var textureX = 0; textureX < targetWidth; textureX++)
            {
                var texturePoint = orginalTexture.GetPixelBilinear((xOffset + textureX) / orginalWidth, (yOffset + textureY) / orginalHeight);
                newTexture.SetPixel(textureX, textureY, texturePoint);
            }
        }
        newTexture.Apply();

        return newTexture;
    }
}
