/*
 * Converts text to Base64 and back through a chosen encoding, with UTF-8 extension overloads for
 * strings. Both directions return an empty string for null or empty input. When a conversion
 * throws, they return the input unchanged, so the result alone does not show whether the
 * conversion worked.
 */
using System;

namespace Core.Kernel.Cipher
{
    public static class Base64Ex
    {
        /// <summary>
        /// Base64加密
        /// </summary>
        /// <param name="encode">编码</param>
        /// <param name="source">源值</param>
        /// <returns>加密后的base64字节流</returns>
        public static string Encode(System.Text.Encoding encode, string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            string retVal = "";
            try
            {
                retVal = Convert.ToBase64String(encode.GetBytes(source));
            }
            catch
            {
                retVal = source;
            }
            return retVal;
        }

        /// <summary>
        /// Example: "abc".Encode() yields "YWJj".
        /// </summary>
        public static string Encode(this string source)
        {
            return Encode(System.Text.Encoding.UTF8, source);
        }

        /// <summary>
        /// Base64解密
        /// </summary>
        /// <param name="encode">编码</param>
        /// <param name="source">base64字节流</param>
        /// <returns>解密后的原始数据</returns>
        public static string Decode(System.Text.Encoding encode, string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return "";
            }
            string retVal = "";
            try
            {
                byte[] outputb = Convert.FromBase64String(source);
                retVal = encode.GetString(outputb);
            }
            catch
            {
                // Example: Decode("YWJj") gives "abc", but "abc!" fails the Base64 parse and comes
                // back as "abc!".
                retVal = source;
            }
            return retVal;
        }

        public static string Decode(this string source)
        {
            return Decode(System.Text.Encoding.UTF8, source);
        }
    }
}
