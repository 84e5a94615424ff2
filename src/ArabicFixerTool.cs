/*
 * Single entry point that hands a line to the ArabicSupport fixer with fixed options.
 */
using ArabicSupport;

/// <summary>
/// 阿拉伯文按行整形并翻转成显示顺序（不显示元音符号，数字不换成印度数字）
/// </summary>
public static class ArabicFixerTool
{
    public static string FixLine(string text)
    {
        return ArabicFixer.Fix(text, false, false);
    }
}
