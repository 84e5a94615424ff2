/*
 * Watches a UIInput and warns the user whenever its text contains characters from a fixed set of
 * Unicode symbol, punctuation and special ranges. Start subscribes OnValueChange to the input's
 * onChange, so every edit runs CheckCurrentInputText, which calls GetSpecialChars on the current
 * value. GetSpecialChars re-encodes the text and matches it against one character class built from
 * the numbered Regex特殊符号集合 constants. It returns the matched characters joined with commas, or
 * null. A non-empty result is shown in a popup with a localized prefix and logged as a warning;
 * the input text itself is not changed.
 */
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
using BrireRel;

public class UIInputCharFix : MonoBehaviour
{
    /// <summary>
    /// Resolved in Start via GetComponent if still null; it must be found there, because Start
    /// dereferences it for the subscription.
    /// </summary>
    private UIInput uIInput;

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/0180-024F
    /// </summary>
    private const string Regex特殊符号集合1 = "ʰ-ͯ";

    private const string 占位修饰符号_SpacingModifierLetters = "ʰ-˿";

    private const string 国际音标扩展_IPAExtensions = "ɐ-ʯ";

    private const string 结合附加符号_CombiningDiacriticalMarks = "̀-ͯ";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/1D00-1EFF
    /// </summary>
    private const string Regex特殊符号集合2 = "᪰-\u1AFF";

    private const string 组合变音标记扩展_CombiningDiacriticalMarksExtended = "᪰-\u1AFF";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/2000-27FF
    /// </summary>
    private const string Regex特殊符号集合3 = "\u2000-\u206F";

    private const string 一般标点符号_GeneralPunctuation = "\u2000 -\u206F";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/2000-27FF
    /// </summary>
    private const string Regex特殊符号集合4 = "⁰-⯿";

    private const string 上标和下标_SuperscriptsAndSubscripts = "⁰-\u209F";

    private const string 货币符号_CurrencySymbols = "₠-\u20CF";

    private const string 结合符号的变音符号_CombiningDiacriticalMarksforSymbols = "⃐-\u20FF";

    private const string 类字母符号_LetterlikeSymbols = "℀-⅏";

    private const string 数字形式符号_NumberForms = "⅐-\u218F";

    private const string 箭头符号_Arrows = "←-⇿";

    private const string 数学运算符_MathematicalOperators = "∀-⋿";

    private const string 杂项技术符号_MiscellaneousTechnical = "⌀-⏿";

    private const string 控制图片_ControlPictures = "␀-\u243F";

    private const string 光学字符识别_OpticalCharacterRecognition = "⑀-\u245F";

    private const string 封闭式字母数字_EnclosedAlphanumerics = "①-⓿";

    private const string 方框绘制字符_BoxDrawing = "─-╿";

    private const string 块状元素_BlockElements = "▀-▟";

    private const string 几何形状_GeometricShapes = "■-◿";

    private const string 杂项符号_MiscellaneousSymbols = "☀-⛿";

    private const string 装饰符号_Dingbats = "✀-➿";

    private const string 杂项数学符号A_MiscellaneousMathematicalSymbolsA = "⟀-⟯";

    private const string 补充箭头A_SupplementalArrowsA = "⟰-⟿";

    private const string 盲文_BraillePatterns = "⠀-⣿";

    private const string 补充箭头B_SupplementalArrowsB = "⤀-⥿";

    private const string 杂项数学符号B_MiscellaneousMathematicalSymbolsB = "⦀-⧿";

    private const string 补充数学运算符_SupplementalMathematicalOperators = "⨀-⫿";

    private const string 其他符号和箭头_MiscellaneousSymbolsAndArrows = "⬀-⯿";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/2C00-2DFF
    /// </summary>
    private const string Regex特殊符号集合5 = "Ⲁ-⳿";

    private const string 科普特文_Coptic = "Ⲁ-⳿";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/2E00-2EFF
    /// </summary>
    private const string Regex特殊符号集合6 = "⸀-〿";

    private const string 补充标点符号_SupplementalPunctuation = "⸀-\u2E7F";

    private const string 中日韩汉字部首补充_CJKRadicalsSupplement = "⺀-\u2EFF";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/2F00-FAFF
    /// </summary>
    private const string Regex特殊符号集合7 = "\u3100-䷿";

    private const string 康熙部首_KangxiRadicals = "⼀-\u2FDF";

    private const string 表意文字描述字符_IdeographicDescriptionCharacters = "⿰-⿿";

    private const string 中日韩符号和标点符号_CJKSymbolsAndPunctuation = "\u3000-〿";

    private const string 注音_Bopomofo = "\u3100-ㄯ";

    private const string 韩文兼容字母_HangulCompatibilityJamo = "\u3130-\u318F";

    private const string 汉文训读_Kanbun = "㆐-㆟";

    private const string 注音符号扩展_BopomofoExtended = "ㆠ-ㆿ";

    private const string 中日韩汉语笔画_CJKStrokes = "㇀-㇯";

    private const string 片假名扩展_KatakanaPhoneticExtensions = "ㇰ-ㇿ";

    private const string 中日韩带圈字符及月份_EnclosedCJKLettersAndMonths = "㈀-㋿";

    private const string 中日韩兼容_CJKCompatibility = "㌀-㏿";

    private const string 中日韩兼容表意文字拓展A = "㐀-䶿";

    private const string 易经六十四卦符号_YijingHexagramSymbols = "䷀-䷿";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/A700-ABFF
    /// </summary>
    private const string Regex特殊符号集合8 = "꜀-\uA83F";

    private const string 声调修饰符_ModifierToneLetters = "꜀-ꜟ";

    private const string 常用印度数字形式_CommonIndicNumberForms = "꠰-\uA83F";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/E000-EEFF
    /// </summary>
    private const string Regex特殊符号集合9 = "\uD800-\uF8FF";

    private const string 高位低位私用区 = "\uD800-\uF8FF";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/F900-FFFF
    /// </summary>
    private const string Regex特殊符号集合10 = "ﬀ-ﭏ";

    private const string 字母连写形式_AlphabeticPresentationForms = "ﬀ-ﭏ";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/F900-FFFF
    /// </summary>
    private const string Regex特殊符号集合11 = "\uFE00-︯";

    private const string 变体选择器_VariationSelectors = "\uFE00-\uFE0F";

    private const string 竖排形式_VerticalForms = "︐-\uFE1F";

    private const string 组合用半符号 = "︠-︯";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/F900-FFFF
    /// </summary>
    private const string Regex特殊符号集合12 = "﹐-\uFE6F";

    private const string 小型变体形式 = "﹐-\uFE6F";

    /// <summary>
    /// http://jrgraphix.net/r/Unicode/F900-FFFF
    /// </summary>
    private const string Regex特殊符号集合13 = "\uFF00-\uFFFF";

    private const string 全角和半角字符 = "\uFF00-\uFFEF";

    private const string 特殊字符 = "\uFFF0-\uFFFF";

    /// <summary>
    /// https://docs.microsoft.com/zh-cn/dotnet/api/system.text.regularexpressions.regex.escape
    /// </summary>
    // Characters to escape: \ * + ? | { [ ( ) ^ $ . # and white space
    private const string Regex特殊符号集合14 = "\0-/";  // ASCII control and punctuation (decimal 000-047)

    /// <summary>
    /// Sets 14 to 17 together cover every ASCII code except 0-9 (48-57), A-Z (65-90) and a-z
    /// (97-122), so those are the only ASCII characters that pass; a space (32) falls in set 14 and
    /// is reported.
    /// </summary>
    private const string Regex特殊符号集合15 = ":-@";  //ASCII more punctuation(decimal 058-064)
    private const string Regex特殊符号集合16 = "[-`";  //ASCII more punctuation(decimal 091-096)
    private const string Regex特殊符号集合17 = "{-~";  //ASCII more punctuation(decimal 123-126)

    /// <summary>
    /// Falls back to the UIInput on this same GameObject; the subscription makes the check rerun on
    /// every value change, not only on submit.
    /// </summary>
    void Start()
    {
        if (uIInput == null)
        {
            uIInput = GetComponent<UIInput>();
        }
        EventDelegate.Add(uIInput.onChange, OnValueChange);
    }

    /// <summary>
    /// The bool from CheckCurrentInputText is not used here; the popup and log warning are the
    /// feedback.
    /// </summary>
    void OnValueChange()
    {
        CheckCurrentInputText();
    }

    /// <summary>
    /// 检查输入字符串是否符合要求
    /// </summary>
    public bool CheckCurrentInputText()
    {
        bool bSucceed = false;


        // Checks the full current value each time, so an offending character already present
        // triggers the popup again on every later edit.
        string currentDisplayInputValue = uIInput.value;
        string specialChars = GetSpecialChars(currentDisplayInputValue);
        if (!string.IsNullOrEmpty(specialChars))
        {

            // The popup text is the localized NickName_CheckSpecialCharTips string followed by the
            // comma-joined matches, e.g. "#,!,".
            var strTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NickName_CheckSpecialCharTips") + specialChars;
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(strTips);
            Debug.LogWarning(strTips);


            bSucceed = false;
            return bSucceed;
        }

        bSucceed = true;
        return bSucceed;
    }



    /// <summary>
    /// One bracketed character class made by joining the seventeen numbered sets in order; the more
    /// specific block constants above are not part of it. Common CJK ideographs such as 你 (U+4F60)
    /// lie outside every range and pass.
    /// </summary>
    private string Regex特殊符号_Text = "[" + Regex特殊符号集合1 + Regex特殊符号集合2 + Regex特殊符号集合3 + Regex特殊符号集合4 + Regex特殊符号集合5 + Regex特殊符号集合6 + Regex特殊符号集合7 + Regex特殊符号集合8 + Regex特殊符号集合9 + Regex特殊符号集合10 + Regex特殊符号集合11 + Regex特殊符号集合12 + Regex特殊符号集合13 + Regex特殊符号集合14 + Regex特殊符号集合15 + Regex特殊符号集合16 + Regex特殊符号集合17 + "]";


    /// <summary>
    /// 检查是否含有特定的特殊字符
    /// </summary>
    public string GetSpecialChars(string _text)
    {
        //fix Unicode Literal
        string unicodeText = Utf16ToUtf8(_text);
        // The pattern is compiled from the field on every call; the class has no quantifier, so
        // each match is a single UTF-16 code unit of the converted text.
        var reg = new Regex(Regex特殊符号_Text);
        // The text reaching the regex has been encoded to UTF-8 bytes and decoded back with
        // Encoding.Default, so which characters it holds depends on that platform encoding.
        var matches = reg.Matches(unicodeText);
        // Starts as null so the method returns null, not an empty string, when nothing matches; C#
        // concatenation treats the initial null as empty, so input "a#b!" yields "#,!," with a
        // trailing comma.
        string str = null;
        if (reg.IsMatch(unicodeText))
        {
            foreach (var v in matches)
            {
                str += v + ",";
            }
        }
        return str;
    }

    // UTF-16转UTF-8
    protected static string Utf16ToUtf8(string utf16String)
    {
        // 获取UTF-16编码格式下，字符串的字节型数据
        byte[] utf16Bytes = Encoding.Unicode.GetBytes(utf16String);

        // 字符编码方式转换：UTF-16 -> UTF-8
        byte[] utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, utf16Bytes);

        // 获取UTF-8编码格式下，字符串的字节型数据
        return Encoding.Default.GetString(utf8Bytes);
    }
}
