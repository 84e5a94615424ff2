/*
 * Thin string helpers that format and parse using the project's fixed culture, plus a helper that
 * removes a path's extension.
 */
using System;
using System.Globalization;

public static class StringTool
{
    public static string Format(string format, params object[] args) { return string.Format(ScriptsToolConst.cultureInfo, format, args); }

    public static string ToStringEX(object temp) { return floatTool.ToStringEX(temp); }

    /// <summary>去掉路径的扩展名</summary>
    public static string RemoveExtension(string path)
    {
        // Only a dot after the last '/' or '\\' counts: "dir/file.png" becomes "dir/file", while
        // "a.b/c" and a path with no dot are returned unchanged.
        int dot = path.LastIndexOf('.');
        return dot > Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\')) ? path.Substring(0, dot) : path;
    }

    public static int Parse(this string s) { return IntTool.Parse(s); }

    public static long ParseToLong(this string s) { return long.Parse(s, NumberStyles.Integer, ScriptsToolConst.cultureInfo); }

    public static T GetEnum<T>(this string s, T defaultValue) where T : struct, Enum { return BrireRel.EnumGetter<T>.GetEnum(s, defaultValue); }
}
