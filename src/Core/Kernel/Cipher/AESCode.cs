/*
 * Encrypts strings with AES and decrypts them again, deriving both the AES key and the IV from the
 * Key string on every call. Encrypt turns UTF-8 text into Base64 ciphertext, and Decrypt reverses
 * it. Key must be set through the constructor or the property before either call, and both sides
 * must use the same Key for a round trip. Null or empty input returns null instead of throwing.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Core.Kernel.Cipher
{
    public class AESCode : ICipher
    {
        public AESCode()
        {

        }

        public AESCode(string keyVal)
        {
            Key = keyVal;
        }

        /// <summary>
        /// Holds secret text, not raw key bytes, so it can be any length; a null value makes
        /// GeneralKeyIV throw inside UTF8.GetBytes.
        /// </summary>
        public string Key { get; set; }

        /// <summary>  
        /// AES加密算法  
        /// </summary>  
        /// <param name="val">明文字符串</param>  
        /// <returns>密文</returns>  
        public string Encrypt(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return null;
            }

            //声明1个新的AES对象
            using (System.Security.Cryptography.AesManaged myselfAESKey = new System.Security.Cryptography.AesManaged())
            {
                byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(val);

                GeneralKeyIV(Key, out var key, out var iv);
                myselfAESKey.Key = key;
                myselfAESKey.IV = iv;

                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, myselfAESKey.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(toEncryptArray, 0, toEncryptArray.Length);
                    // Writes the final padded block, without which ms would lack the last block.
                    // Example: 5 UTF-8 bytes pad to one 16-byte block, which gives 24 Base64
                    // characters.
                    cs.FlushFinalBlock();
                    var ret = Convert.ToBase64String(ms.ToArray());
                    return ret;
                }
            }
        }

        /// <summary>  
        /// AES解密  
        /// </summary>  
        /// <param name="val">密文字符串</param>  
        /// <returns>明文</returns>  
        public string Decrypt(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return null;
            }

            //声明1个新的AES对象
            using (System.Security.Cryptography.AesManaged myselfAESKey = new System.Security.Cryptography.AesManaged())
            {
                // Input that is not valid Base64 throws a FormatException here, and this method
                // does not catch it.
                byte[] toEncryptArray = System.Convert.FromBase64String(val);

                GeneralKeyIV(Key, out var key, out var iv);
                myselfAESKey.Key = key;
                myselfAESKey.IV = iv;

                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, myselfAESKey.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(toEncryptArray, 0, toEncryptArray.Length);
                    // Checks and removes the padding; a wrong Key usually fails here with an
                    // exception instead of returning text.
                    cs.FlushFinalBlock();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// 生成AES的Key与IV
        /// </summary>
        /// <param name="keyStr"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        public void GeneralKeyIV(string keyStr, out byte[] key, out byte[] iv)
        {
            // SHA-256 gives 32 bytes, so AES runs with a 256-bit key, and MD5 gives 16 bytes, the
            // AES block size the IV needs. Because the IV comes from the same bytes, the same Key
            // and plaintext always produce the same ciphertext.
            var keyBuffer = System.Text.Encoding.UTF8.GetBytes(keyStr);
            key = SHA256.Create().ComputeHash(keyBuffer);
            iv = MD5Ex.MD5.ComputeHash(keyBuffer);
        }
    }
}
