// String encryption helper (AES-CBC, PBKDF2 key, Base64).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class Cryptography
{
	/// <summary>
	/// Derives a 32-byte AES-256 key from password and the UTF-8 salt with PBKDF2, so the salt must
	/// be at least 8 bytes. The IV is the raw UTF-8 bytes of iv and must come to exactly 16 bytes,
	/// or setting it throws. The caller owns and disposes the result.
	/// </summary>
	static Aes CreateAes (string password, string salt, string iv)
	{
		Aes aes = Aes.Create ();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes (password, Encoding.UTF8.GetBytes (salt))) {
			aes.Key = derive.GetBytes (32);
		}
		aes.IV = Encoding.UTF8.GetBytes (iv);
		return aes;
	}

	public static string Encrypt (string text, string password, string salt, string iv)
	{
		using (Aes aes = CreateAes (password, salt, iv))
		using (ICryptoTransform encryptor = aes.CreateEncryptor ()) {
			byte[] plain = Encoding.UTF8.GetBytes (text);
			return Convert.ToBase64String (encryptor.TransformFinalBlock (plain, 0, plain.Length));
		}
	}

	/// <summary>
	/// Only the password, salt and iv used by Encrypt give the text back. Bad Base64 throws
	/// FormatException, and a wrong key usually fails the PKCS7 padding check with a
	/// CryptographicException.
	/// </summary>
	public static string Decrypt (string text, string password, string salt, string iv)
	{
		using (Aes aes = CreateAes (password, salt, iv))
		using (ICryptoTransform decryptor = aes.CreateDecryptor ()) {
			byte[] cipher = Convert.FromBase64String (text);
			return Encoding.UTF8.GetString (decryptor.TransformFinalBlock (cipher, 0, cipher.Length));
		}
	}
}
