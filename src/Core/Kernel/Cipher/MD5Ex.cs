/*
 * Hashes data with MD5 through one lazily created instance, which AESCode also uses to derive its
 * IV. Objects are hashed through their ToString() text in UTF-8, and the digest is written as
 * lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace Core.Kernel.Cipher
{
    public static class MD5Ex
    {
        private static MD5 _MD5;
        public static MD5 MD5
        {
            get
            {
                if (_MD5 == null)
                {
                    var retVal = new MD5CryptoServiceProvider();
                    _MD5 = retVal;
                    return retVal;
                }
                return _MD5;
            }
        }

        public static string encrypt(byte[] val)
        {
            var hashBytes = MD5.ComputeHash(val);
            StringBuilder sb = new StringBuilder();
            for (var i = 0; i < hashBytes.Length; i++)
            {
                // ToString("x") drops leading zeros, so PadLeft keeps two digits per byte: 0x0a
                // becomes "0a", and the result stays at 32 characters.
                sb.Append(hashBytes[i].ToString("x").PadLeft(2, '0'));
            }
            var retVal = sb.ToString();
            sb.Length = 0;  //清空
            return retVal;
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="val">object.ToString()</param>
        /// <returns></returns>
        public static string encrypt(this object val)
        {
            if (val == null) return "";
            return encrypt(System.Text.Encoding.UTF8.GetBytes(val.ToString()));
        }

        //取中间的16个字符
        public static string encrypt16(object val)
        {
            var retVal = encrypt(val);
            if (string.IsNullOrEmpty(retVal))
            {
                return retVal;
            }
            // Takes characters 8 through 23 of the 32-character hex digest; only a null input
            // gives "", which returns early above.
            return retVal.Substring(8, 16);
        }
    }
}
