/*
 * Shared culture so numbers and dates convert identically on every device.
 */
using System.Globalization;

public static class ScriptsToolConst
{
    /// <summary>数字、日期与字符串互转统一使用的区域设置，不随设备语言变化</summary>
    public static readonly CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture("en-US");
}
