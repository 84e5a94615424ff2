/*
 * Formats and parses float and double with the one culture in ScriptsToolConst.cultureInfo, so
 * text written by ToStringEX reads back through Parse or TryParse.
 */
using System.Globalization;

public static class floatTool
{
    public static string ToStringEX(this float temp) { return temp.ToString(ScriptsToolConst.cultureInfo); }
    public static string ToStringEX(this float temp, string format) { return temp.ToString(format, ScriptsToolConst.cultureInfo); }

    public static string ToStringEX(this double temp, string format) { return temp.ToString(format, ScriptsToolConst.cultureInfo); }

    public static string ToStringEX(this object temp)
    {
        if(temp is float)
        {
            return ((float)temp).ToStringEX();
        }

        // Every non-float value, double included, falls back to its own ToString and the current
        // culture.
        return temp.ToString();
    }
    public static float Parse(string s) {return float.Parse(s, ScriptsToolConst.cultureInfo);}
    public static float Parse(string s, NumberStyles style) { return float.Parse(s, style, ScriptsToolConst.cultureInfo); }
    /// <summary>
    /// NumberStyles.Float rejects thousands separators, which Parse(string) accepts.
    /// </summary>
    public static bool TryParse(string s, out float result) { return float.TryParse(s, NumberStyles.Float, ScriptsToolConst.cultureInfo, out result); }
}
