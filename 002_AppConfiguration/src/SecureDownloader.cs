using System;
using System.Net;
using System.Security;
using System.Security.Cryptography;

namespace App.Configuration
{
	internal static class SecureDownloader
	{
		/// <summary>
		/// Downloads an encrypted document: the first 16 bytes are the IV, the rest is AES-CBC with
		/// PKCS7 padding under the given key (16, 24 or 32 bytes). Returns the decrypted bytes.
		/// </summary>
		[SecuritySafeCritical]
		internal static object DownloadData(WebClient client, string url, byte[] key, int unused1, int unused2)
		{
			byte[] data = client.DownloadData(url);
			byte[] iv = new byte[16];
			Array.Copy(data, iv, iv.Length);
			using (Aes aes = Aes.Create())
			using (ICryptoTransform decryptor = SettingsHolder.CreateDecryptor(aes, key, iv, '\0', 0))
			{
				return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
			}
		}
	}
}
