using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the password the earlier lobby sends to its server: AES-256-CBC with the SHA-256 of the
/// key string as the key and a random IV, answered as Base64 of IV followed by the cipher text.
/// </summary>
public static class AES
{
	public static string Encrypt(string plainText, string key)
	{
		using (Aes aes = Aes.Create())
		using (SHA256 sha = SHA256.Create())
		{
			aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
			aes.GenerateIV();
			byte[] plain = Encoding.UTF8.GetBytes(plainText);
			byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			byte[] result = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(result, 0);
			cipher.CopyTo(result, aes.IV.Length);
			return Convert.ToBase64String(result);
		}
	}
}
