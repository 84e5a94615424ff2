/*
 * Turns text into Base64 of its AES (RijndaelManaged, ECB, PKCS7) ciphertext, and turns that
 * Base64 back into the UTF-8 text. One pair of methods takes the key as an argument and the other
 * pair uses a key fixed in the code. The int, float, long and enum overloads turn the value into
 * text before encrypting, and the typed decrypt helpers parse the decrypted text. Null or empty
 * input makes both string methods of each pair return null.
 */
using System.Text;
using System;
using System.Security.Cryptography;


/// <summary> 加密 和解密</summary>
public static class FaLaoHuHang
{
	#region --MyMi 外包  [ EncodeBase64=String  和  Decode ]  --
	/// <summary>外包对象</summary>
	public static string JiaFaLaoByMyMi(string rapper, string Mi)
	{
		//专属AES密钥 必须32位
		string myMi = Mi;
		if (string.IsNullOrEmpty(rapper)) return null;
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(rapper);
		RijndaelManaged byte_Temp = new RijndaelManaged();
		// The UTF-8 byte count of Mi sets the key size, so it must be 16, 24 or 32 bytes; any
		// other length makes this assignment throw.
		byte_Temp.Key = UTF8Encoding.UTF8.GetBytes(myMi);
		// ECB uses no IV, so the key alone decrypts the output, and equal inputs under one key
		// give equal output.
		byte_Temp.Mode = CipherMode.ECB;
		byte_Temp.Padding = PaddingMode.PKCS7;
		// PKCS7 always pads up to a whole 16-byte block: 5 input bytes become 16 (24 Base64
		// characters), and exactly 16 become 32 (44 characters).
		string str_Temp = Convert.ToBase64String(
            byte_Temp.CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length));//加密
		return str_Temp;
	}
	public static string JiaFaLaoByMyMi(int rapper, string Mi) { return JiaFaLaoByMyMi(IntTool.ToStringEX(rapper), Mi); }
	public static string JiaFaLaoByMyMi(float rapper, string Mi) { return JiaFaLaoByMyMi(rapper.ToStringEX(), Mi); }
	public static string JiaFaLaoByMyMi(long rapper, string Mi) { return JiaFaLaoByMyMi(longTool.ToStringEX(rapper), Mi); }
	/// <summary>
	/// The enum is boxed, and floatTool.ToStringEX(object) falls back to ToString for it, so the
	/// member name is encrypted rather than its number.
	/// </summary>
	public static string JiaFaLaoByMyMi<T>(T rapper, string Mi) where T : Enum { return JiaFaLaoByMyMi(floatTool.ToStringEX((object)rapper), Mi); }
    

	/// <summary>外包--对象</summary>
	public static string JieFaLaoZiByMyMi(string baoan, string Mi)
	{
		//专属AES密钥 必须32位
		string myMi = Mi;
		if (string.IsNullOrEmpty(baoan)) return null;

		byte[] toEncryptArray = Convert.FromBase64String(baoan);
		RijndaelManaged byte_Temp = new RijndaelManaged();
		byte_Temp.Key = UTF8Encoding.UTF8.GetBytes(myMi); ;
		byte_Temp.Mode = CipherMode.ECB;
		byte_Temp.Padding = PaddingMode.PKCS7;//开始解密
		// A different key or damaged data fails the padding check here and throws a
		// CryptographicException.
		byte[] resultArray = byte_Temp.CreateDecryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Encoding.UTF8.GetString(resultArray);
	}
	public static int JieFaLaoZheng(string baoan, string Mi) => IntTool.Parse(JieFaLaoZiByMyMi(baoan, Mi));
	public static float JieFaLaoFu(string baoan, string Mi) => floatTool.Parse(JieFaLaoZiByMyMi(baoan, Mi));
	public static long JieFaLaoChang(string baoan, string Mi) => StringTool.ParseToLong(JieFaLaoZiByMyMi(baoan, Mi));

	#endregion

	#region --素晴 外包  [ EncodeBase64=String  和  Decode ]  --
	/// <summary>外包对象</summary>
	public static string JiaFaLao(string rapper)
	{		//专属AES密钥 必须32位
		// Must match the key in JieFaLaoZi, or values from this method cannot be decrypted there.
		string myMi = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
		if (string.IsNullOrEmpty(rapper)) return null;
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(rapper);
		RijndaelManaged byte_Temp = new RijndaelManaged();
		byte_Temp.Key = UTF8Encoding.UTF8.GetBytes(myMi);
		byte_Temp.Mode = CipherMode.ECB;
		byte_Temp.Padding = PaddingMode.PKCS7;
		string str_Temp = Convert.ToBase64String(
            byte_Temp.CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length));//加密

		return str_Temp;
	}
	public static string JiaFaLao(int rapper) { return JiaFaLao(IntTool.ToStringEX(rapper)); }
	/// <summary>
	/// Formats with ScriptsToolConst.cultureInfo, the same culture that floatTool.Parse in
	/// JieFaLaoFu reads with.
	/// </summary>
	public static string JiaFaLao(float rapper) { return JiaFaLao(rapper.ToStringEX()); }
	public static string JiaFaLao(long rapper) { return JiaFaLao(longTool.ToStringEX(rapper)); }
	public static string JiaFaLao<T>(T rapper) where T : Enum { return JiaFaLao(floatTool.ToStringEX((object)rapper)); }

	/// <summary>外包--对象</summary>
	public static string JieFaLaoZi(string baoan)
	{
		//专属AES密钥 必须32位
		string myMi =  "REPLACE_WITH_32_BYTE_SECRET_KEY!";
		if (string.IsNullOrEmpty(baoan)) return null;

		byte[] toEncryptArray = Convert.FromBase64String(baoan);
		RijndaelManaged byte_Temp = new RijndaelManaged();
		byte_Temp.Key = UTF8Encoding.UTF8.GetBytes(myMi); ;
		byte_Temp.Mode = CipherMode.ECB;
		byte_Temp.Padding = PaddingMode.PKCS7;//开始解密
		byte[] resultArray = byte_Temp.CreateDecryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Encoding.UTF8.GetString(resultArray);
	}
	public static int JieFaLaoZheng(string baoan) => IntTool.Parse(JieFaLaoZi(baoan));
	public static float JieFaLaoFu(string baoan) => floatTool.Parse(JieFaLaoZi(baoan));
	public static long JieFaLaoChang(string baoan) => StringTool.ParseToLong(JieFaLaoZi(baoan));

	#endregion
}
