using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES for the settings file. The encrypted bytes are Base64 text of the IV and the cipher text, so
/// a default copied from the build as UTF-8 text decrypts the same way.
/// </summary>
public class SimpleAES
{
	private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("AppData settings"));

	public byte[] Encrypt(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			aes.GenerateIV();

			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
			byte[] all = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(all, 0);
			cipher.CopyTo(all, aes.IV.Length);

			return Encoding.UTF8.GetBytes(Convert.ToBase64String(all));
		}
	}

	public string Decrypt(byte[] encrypted)
	{
		byte[] all = Convert.FromBase64String(Encoding.UTF8.GetString(encrypted));

		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			byte[] iv = new byte[aes.BlockSize / 8];
			Array.Copy(all, iv, iv.Length);

			return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(all, iv.Length, all.Length - iv.Length), iv));
		}
	}
}
