/*
 * Int extension and parse helpers that always format and parse with ScriptsToolConst.cultureInfo,
 * so the text does not depend on the device's current culture. Parse throws on bad input, while
 * TryParse returns false; the short TryParse uses NumberStyles.Integer, which allows surrounding
 * whitespace and a leading sign.
 */
using System.Globalization;
using UnityEngine;

public static class IntTool
{

    public static string ToStringEX(this int temp)
    {
        return temp.ToString(ScriptsToolConst.cultureInfo);
    }

    public static string ToStringEX(this int temp, string format)
    {
        return temp.ToString(format, ScriptsToolConst.cultureInfo);
    }


    public static int Parse(string s)
    {
        return int.Parse(s, ScriptsToolConst.cultureInfo);
    }
    public static int Parse(string s, NumberStyles style)
    {
        return int.Parse(s, style, ScriptsToolConst.cultureInfo);
    }
    public static bool TryParse(string s, out int result)
    {
        return TryParse(s, NumberStyles.Integer, out result);
    }
    public static bool TryParse(string s, NumberStyles style, out int result)
    {
        return int.TryParse(s, style, ScriptsToolConst.cultureInfo, out result);

    }
}
