/*
 * Scans a string character by character and returns true at the first character found in an Arabic
 * Unicode block.
 */
namespace BrireRel
{
    /// <summary>
    /// 判断文字里有没有阿拉伯文（需要翻转显示）
    /// </summary>
    public static class ArabicCharChecker
    {
        public static bool IsArabicChar(char c)
        {
            // These are the Arabic, Arabic Supplement, Arabic Extended-A and the two Arabic
            // Presentation Forms blocks.
            return (c >= '\u0600' && c <= '\u06FF')
                || (c >= '\u0750' && c <= '\u077F')
                || (c >= '\u08A0' && c <= '\u08FF')
                || (c >= '\uFB50' && c <= '\uFDFF')
                || (c >= '\uFE70' && c <= '\uFEFF');
        }

        public static bool IsArabicText(string text)
        {
            // Null or empty text counts as not Arabic.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (IsArabicChar(text[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
