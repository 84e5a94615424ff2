/*
 * Converts colors between RGB and HSV, and between Unity colors and hex text. RGBToHSV finds the
 * largest channel and passes it to one shared helper, along with the other two channels in a fixed
 * order and a sector offset; the helper returns hue, saturation and value in the range 0..1.
 * HSVToRGB goes the other way by splitting hue into six sectors. The hex methods write RRGGBBAA
 * text, and HexToColor reads six or eight digits.
 */
using UnityEngine;

public static class ColorTool
{
    public static void RGBToHSV(Color rgbColor, out float h, out float s, out float v)
    {
        // Ties go to green, then red, because blue must be strictly larger than both; for example,
        // (1,1,0.5) takes the red branch with offset 0.
        if ((rgbColor.b > rgbColor.g) && (rgbColor.b > rgbColor.r))
        {
            RGBToHSVHelper(4f, rgbColor.b, rgbColor.r, rgbColor.g, out h, out s, out v);
        }
        else if (rgbColor.g > rgbColor.r)
        {
            RGBToHSVHelper(2f, rgbColor.g, rgbColor.b, rgbColor.r, out h, out s, out v);
        }
        else
        {
            RGBToHSVHelper(0, rgbColor.r, rgbColor.g, rgbColor.b, out h, out s, out v);
        }
    }

    private static void RGBToHSVHelper(float offset, float dominantcolor, float colorone, float colortwo, out float h, out float s, out float v)
    {
        v = dominantcolor;
        // A zero maximum means black, so hue and saturation are set to 0 rather than dividing by
        // v.
        if (v != 0f)
        {
            float minColor;
            if (colorone > colortwo)
            {
                minColor = colortwo;
            }
            else
            {
                minColor = colorone;
            }
            float delta = v - minColor;
            if (delta != 0f)
            {
                s = delta / v;
                // Example: (1,0.5,0) takes the red branch, so v=1, min=0, delta=1, h=0.5, which
                // becomes 0.0833 (30°) after dividing by 6, and s=1.
                h = offset + ((colorone - colortwo) / delta);
            }
            else
            {
                s = 0f;
                // A zero delta means all three channels equal v, so this gives h=offset; greys
                // reach here through the red branch and get hue 0.
                h = offset + (colorone - colortwo);
            }
            h = h / 6f;
            // A negative hue only arises in the red branch when blue exceeds green; for example,
            // (1,0,0.5) gives -0.5/6, which wraps to 0.9167.
            if (h < 0f)
            {
                h = h + 1f;
            }
        }
        else
        {
            s = 0f;
            h = 0f;
        }
    }

    public static Color HSVToRGB(float H, float S, float V, bool hdr)
    {
        Color white = Color.white;
        // Grey output is V in every channel, and this branch skips the clamp below.
        if (S == 0f)
        {
            white.r = V;
            white.g = V;
            white.b = V;
        }
        else if (V == 0f)
        {
            white.r = 0f;
            white.g = 0f;
            white.b = 0f;
        }
        else
        {
            // Any sector that matches no case keeps this black result.
            white.r = 0f;
            white.g = 0f;
            white.b = 0f;

            float scaledHue = H * 6f;

            int sector;
            sector = Mathf.FloorToInt(scaledHue);
            float fraction = scaledHue - sector;
            float p = V * (1f - S);
            float q = V * (1f - (S * fraction));
            float t = V * (1f - (S * (1f - fraction)));

            // Shifting by one lets case 0 (H just below 0) and case 7 (H from 1 to 7/6) wrap onto
            // the same formulas as sectors 5 and 0. Example: H=0.5, S=1, V=1 gives sector 3,
            // fraction 0, and p=0, q=1, t=0, so case 4 yields cyan (0,1,1).
            switch ((sector + 1))
            {
                case 0:
                    white.r = V;
                    white.g = p;
                    white.b = q;
                    break;

                case 1:
                    white.r = V;
                    white.g = t;
                    white.b = p;
                    break;

                case 2:
                    white.r = q;
                    white.g = V;
                    white.b = p;
                    break;

                case 3:
                    white.r = p;
                    white.g = V;
                    white.b = t;
                    break;

                case 4:
                    white.r = p;
                    white.g = q;
                    white.b = V;
                    break;

                case 5:
                    white.r = t;
                    white.g = p;
                    white.b = V;
                    break;

                case 6:
                    white.r = V;
                    white.g = p;
                    white.b = q;
                    break;

                case 7:
                    white.r = V;
                    white.g = t;
                    white.b = p;
                    break;
            }
            if (!hdr)
            {
                white.r = Mathf.Clamp(white.r, 0f, 1f);
                white.g = Mathf.Clamp(white.g, 0f, 1f);
                white.b = Mathf.Clamp(white.b, 0f, 1f);
            }
        }
        return white;
    }

    public static string ColorToHex(this Color color, bool withSharp = false)
    {
        // Each channel is scaled to 0..255 and rounded; for example, 0.5 becomes 128, written as
        // "80".
        int r = Mathf.RoundToInt(color.r * 255f);
        int green = Mathf.RoundToInt(color.g * 255f);
        int blue = Mathf.RoundToInt(color.b * 255f);
        int alpha = Mathf.RoundToInt(color.a * 255f);
        string hex = string.Format("{0}{1:X2}{2:X2}{3:X2}{4:X2}", withSharp ? "#" : "", r, green, blue, alpha);//<color=#rrggbbaa>文本内容</color>
        return hex;
    }
    public static string ColorToHex(this Color32 color, bool withSharp = false)
    {
        int r = color.r;
        int green = color.g;
        int blue = color.b;
        int alpha = color.a;
        string hex = string.Format("{0}{1:X2}{2:X2}{3:X2}{4:X2}", withSharp ? "#" : "", r, green, blue, alpha);
        return hex;
    }
    /// <summary>
    /// The string must start directly with the RR digits, since the substrings are read from index
    /// 0.
    /// </summary>
    public static Color32 HexToColor(this string hexColor)
    {
        byte r = byte.Parse((hexColor.Substring(0, 2)), System.Globalization.NumberStyles.HexNumber);
        byte green = byte.Parse((hexColor.Substring(2, 2)), System.Globalization.NumberStyles.HexNumber);
        byte blue = byte.Parse((hexColor.Substring(4, 2)), System.Globalization.NumberStyles.HexNumber);
        byte alpha = 255;   //如果只是RGB的6位颜色，那么没有ALPHA就填255
        //如果有alpha，那么会增加2位
        if (hexColor.Length > 6)
        {
            alpha = byte.Parse((hexColor.Substring(6, 2)), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32(r, green, blue, alpha);
    }
}
