/*
 * String encryption helpers: DES with Base64 text for server traffic, and an AESCode instance for
 * local values. Both are keyed from the same constant.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core.Kernel.Cipher;

/// <summary>
/// 与服务器往来数据的加解密：DESEnCode/DESDeCode（DES，Base64 文本）；
/// 本地数值的 AESEnCode（加密）/AESDeCode（解密）用 AESCode。
/// </summary>
public static class SecretKeyFactory
{
    private const string MiYao = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
    /// <summary>
    /// The first eight ASCII characters form the 8-byte DES key, and the same bytes are also passed
    /// as the IV.
    /// </summary>
    private static readonly byte[] desKey = Encoding.ASCII.GetBytes(MiYao.Substring(0, 8));
    private static readonly AESCode aes = new AESCode(MiYao);

    public static string DESEnCode(string source)
    {
        // Null or empty input returns "" without encrypting; DESDeCode does the same.
        if (string.IsNullOrEmpty(source)) return "";
        using (DES des = DES.Create())
        using (MemoryStream ms = new MemoryStream())
        {
            // Disposing the CryptoStream at the end of this inner block writes the final padded
            // block, so ms.ToArray must come after it or the last block is missing.
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(desKey, desKey), CryptoStreamMode.Write))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(source);
                cs.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    public static string DESDeCode(string source)
    {
        if (string.IsNullOrEmpty(source)) return "";
        using (DES des = DES.Create())
        using (CryptoStream cs = new CryptoStream(new MemoryStream(Convert.FromBase64String(source)), des.CreateDecryptor(desKey, desKey), CryptoStreamMode.Read))
        using (StreamReader reader = new StreamReader(cs, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    public static string AESEnCode(string source) { return aes.Encrypt(source); }

    public static string AESDeCode(string source) { return aes.Decrypt(source); }
}
