/*
 * Signs a message with HMAC-SHA256, encoding both the message and the key as UTF-8, and returns
 * the 32-byte digest as 64 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace Core.Kernel.Cipher
{
    public static class HmacSha256Generator
    {
        /// <summary>HMAC-SHA256，小写十六进制</summary>
        public static string Generate(string message, string key)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(message));
                // Two hex characters per byte, so the capacity is exact.
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
