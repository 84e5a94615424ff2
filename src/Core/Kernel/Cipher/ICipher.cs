/*
 * Contract for a string transform with Encrypt and Decrypt methods, each taking and returning a
 * string.
 */
namespace Core.Kernel.Cipher
{
	internal interface ICipher
	{
		string Encrypt(string val);

		string Decrypt(string val);
	}
}
