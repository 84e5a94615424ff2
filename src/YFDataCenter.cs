/*
 * Declares a user record and converts between non-negative integers and base-26 strings that use
 * the digits 0-9, then the letters a-p for 10 through 25.
 */
using UnityEngine;
using LitJson;
using System;

public class YFUser
{
	public AlnenorSType stype;
    public string userid = "";
	public string saccount;
	public string bundleid;
    public string countryCode;
    public string userName;
    public string userIcon;
	public long lastAliveTime;
}

/// <summary>
/// 数字进制转换（26进制）
/// </summary>
public static class DigitOperation
{
    /// <summary>
    /// 正整数转换成26进制字符串
    /// </summary>
    public static string ToNumberSystem26(int n)
    {
        return DigitOperation26.ToNumberSystem26(n);
    }

    /// <summary>
    ///  26进制字符串转换成整数
    /// </summary>
    public static int FromNumberSystem26(string s)
    {
        return DigitOperation26.FromNumberSystem26(s);
    }
    internal static class DigitOperation26
    {
        private static string NumberSystem26 = "0123456789abcdefghijklmnop";
        private static char[] _CharArrayNumberSystem26 = null;
        /// <summary>
        /// Builds the digit array on first use and reuses it afterwards.
        /// </summary>
        private static char[] CharArrayNumberSystem26
        {
            get
            {

                if (_CharArrayNumberSystem26 == null)
                {
                    _CharArrayNumberSystem26 = NumberSystem26.ToCharArray();

                }
                return _CharArrayNumberSystem26;
            }
        }
        /// <summary>
        /// 正整数转换成26进制字符串
        /// </summary>
        public static string ToNumberSystem26(int n)
        {
            // Zero or negative input skips the loop and yields an empty string. Example: 27 gives
            // remainder 1, then 1 gives remainder 1, producing "11".
            string s26 = string.Empty;
            while (n > 0)
            {
                int m = n % 26;
                s26 = CharArrayNumberSystem26[m] + s26;
                n = (n - m) / 26;
            }
            return s26;
        }
        /// <summary>
        ///  26进制字符串转换成整数
        /// </summary>
        public static int FromNumberSystem26(string s)
        {
            // Reads from the last character and multiplies the place value j by 26 at each step;
            // case is ignored. Example: "11" gives 1*1 + 1*26 = 27, and "a" gives 10.
            if (string.IsNullOrEmpty(s))
                return 0;
            int n = 0;
            for (int i = s.Length - 1, j = 1; i >= 0; i--, j *= 26)
            {
                char c = s[i];
                c = char.ToLower(c);
                int x = Array.IndexOf(CharArrayNumberSystem26, c);
                // Any character outside the digit set logs its position and makes the whole result
                // 0, the same value an empty string gives.
                if (x < 0)
                {
                    Debug.Log(string.Format("第{0}个字符{1}不在规定字符内", i, c));
                    return 0;
                }
                n += x * j;
            }
            return n;
        }

    }

}
