/*
 * Checks the save-data ciphers only by their outputs: AES round-trips under its key and throws
 * under another, Base64 round-trips Unicode and hands undecodable input back, and the 16-character
 * MD5 form is a slice of the full digest.
 */
using System.Security.Cryptography;
using Core.Kernel.Cipher;
using Xunit;

// The save-data ciphers of Core.Kernel.Cipher.
public class CipherTests
{
    [Fact]
    public void AesRoundTripsAndAWrongKeyFails()
    {
        var aes = new AESCode("player-key");
        string secret = aes.Encrypt("coins=1200");
        Assert.NotEqual("coins=1200", secret);
        Assert.Equal("coins=1200", aes.Decrypt(secret));
        // Empty plaintext yields null, not an empty string.
        Assert.Null(aes.Encrypt(""));
        Assert.Throws<CryptographicException>(() => new AESCode("other-key").Decrypt(secret));
    }

    [Fact]
    public void Base64RoundTripsAndGivesDamagedInputBack()
    {
        Assert.Equal("金币 1200", Base64Ex.Decode(Base64Ex.Encode("金币 1200")));
        Assert.Equal("not*base64", Base64Ex.Decode("not*base64"));
    }

    [Fact]
    public void Md5DigestIsStableAndSensitiveToTheValue()
    {
        string digest = MD5Ex.encrypt(1200);
        Assert.Equal(digest, MD5Ex.encrypt("1200"));
        Assert.NotEqual(digest, MD5Ex.encrypt(1201));
        Assert.Equal(digest.Substring(8, 16), MD5Ex.encrypt16(1200));
    }
}
