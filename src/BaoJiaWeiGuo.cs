/*
 * Encrypts strings and numbers into Base64 text with one fixed symmetric key, and turns that text
 * back into strings, ints, floats or longs. The number overloads format the value with ToStringEX
 * and then reuse the string encryptor. The typed decryptors decrypt to a string first and then
 * parse it. Both directions build a new Rijndael instance with the same key, ECB mode and PKCS7
 * padding, so text from JiaFaLao decrypts with JieFaLaoZi.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class BaoJiaWeiGuo
{
    //key必须是32位字符串
    static string KEY_64 = "REPLACE_WITH_32_CHAR_SECRET_KEY!";
    /// <summary>
    /// 加密方法
    /// </summary>
    public static string JiaFaLao(string rapper)
    {
        // Null or empty input gives null rather than ciphertext, so callers must expect null here.
        if (string.IsNullOrEmpty(rapper))
        {
            return null;
        }
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(rapper);
        RijndaelManaged rDel = new RijndaelManaged();
        // The key size comes from the UTF-8 byte count, so a 32-character ASCII key gives a
        // 256-bit key; a key with a different byte length fails here.
        rDel.Key = Encoding.UTF8.GetBytes(KEY_64);
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        // PKCS7 pads up to the 16-byte block, so a 5-byte input becomes 16 bytes and then 24
        // Base64 characters.
        byte[] resultArray = rDel.CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string JiaFaLao(int rapper)
    {
        return JiaFaLao(rapper.ToStringEX());
    }

    public static string JiaFaLao(float rapper)
    {
        return JiaFaLao(rapper.ToStringEX());
    }

    public static string JiaFaLao(long rapper)
    {
        return JiaFaLao(rapper.ToStringEX());
    }
    #region 解密方法
    public static string JieFaLaoZi(string baoan)
    {
        if (string.IsNullOrEmpty(baoan))
        {
            return null;
        }

        // Text that is not valid Base64 throws here, and ciphertext with the wrong key or bad
        // padding throws in TransformFinalBlock below.
        byte[] toDecryptArray = Convert.FromBase64String(baoan);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = Encoding.UTF8.GetBytes(KEY_64);
        rDel.Mode = CipherMode.ECB; //解密模式  
        rDel.Padding = PaddingMode.PKCS7;

        byte[] resultArray = rDel.CreateDecryptor().TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length); ;
        return Encoding.UTF8.GetString(resultArray);
    }

    public static int JieFaLaoZheng(string baoan)
    {
        // Null or empty input reaches the parser as null from JieFaLaoZi.
        return IntTool.Parse(JieFaLaoZi(baoan));
    }
    public static float JieFaLaoFu(string baoan)
    {
        return floatTool.Parse(JieFaLaoZi(baoan));
    }
    public static long JieFaLaoChang(string baoan)
    {
        return JieFaLaoZi(baoan).ParseToLong();
    }
    #endregion
}
