/*
 * Long counterparts of the int helpers, formatting and parsing with ScriptsToolConst.cultureInfo
 * so results do not vary with the device culture.
 */
using UnityEngine;

public static class longTool
{
    public static string ToStringEX(this long temp)
    {
        return temp.ToString(ScriptsToolConst.cultureInfo);
    }

    public static string ToStringEX(this long temp, string format)
    {
        return temp.ToString(format, ScriptsToolConst.cultureInfo);
    }

    public static long Parse(string s) 
    {
        return long.Parse(s,ScriptsToolConst.cultureInfo);

    }
}
