/*
 * Decrypts configuration text with AESCode using a string key; null or empty input returns an
 * empty string without constructing AESCode.
 */
using Core.Kernel.Cipher;

namespace Core.Kernel
{
    /// <summary>
    /// 配置文本的解密（AES，密钥为字符串）
    /// </summary>
    public static class StreamHelper
    {
        public static string Decrypt(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }
            return new AESCode(key).Decrypt(cipherText);
        }
    }
}
