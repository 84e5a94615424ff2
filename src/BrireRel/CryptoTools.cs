/*
 * Encrypts strings with DES into Base64 text and decrypts them back, using one static 8-byte value
 * as both key and IV. That value comes from the first four characters of the device identifier, so
 * decryption only gives back the text where those characters match. Null or empty input returns an
 * empty string in both directions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace BrireRel
{
    public static class CryptoTools
    {
        /// <summary>加密时使用的Key</summary>
        private static byte[] bytes = Encoding.ASCII.GetBytes("KEY_" + SystemInfo.deviceUniqueIdentifier.Substring(0, 4));
        public static string Encrypt(string originalString)
        {
            if (string.IsNullOrEmpty(originalString))
            {
                return "";
            }

            var cryptoProvider = new DESCryptoServiceProvider();
            using var memoryStream = new MemoryStream();
            using var cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes),
                                                                    CryptoStreamMode.Write);
            using var writer = new StreamWriter(cryptoStream);
            writer.Write(originalString);
            // The writer is flushed before FlushFinalBlock so its buffered characters reach the
            // cipher before the final padded block is written.
            writer.Flush();
            cryptoStream.FlushFinalBlock();
            writer.Flush();
            // GetBuffer can be longer than the written data, so only Length bytes are encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        public static string Decrypt(string cryptedString)
        {
            if (string.IsNullOrEmpty(cryptedString))
            {
                return "";
            }

            var cryptoProvider = new DESCryptoServiceProvider();
            var reader = new StreamReader(
                        new CryptoStream(new MemoryStream(Convert.FromBase64String(cryptedString)),
                    cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read));
            return reader.ReadToEnd();
        }
    }
}
