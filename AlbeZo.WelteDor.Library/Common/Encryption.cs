using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlbeZo.WelteDor.Common
{
	/// <summary>
	/// Symmetric encryption of stored text. The key and IV are fixed, so the same text always gives
	/// the same ciphertext and rows can be found by it.
	/// </summary>
	public class Encryption
	{
		#region Constants
		private static readonly byte[] Key = Encoding.ASCII.GetBytes("WelteDor.AlbeZo.Store.Key.256bit");
		private static readonly byte[] IV = Encoding.ASCII.GetBytes("WelteDor.IV.16by");
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the Base64 ciphertext of the text, or null for null.
		/// </summary>
		public static string Encrypt(string text)
		{
			if (text == null)
				return null;

			byte[] plain = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(Transform(plain, true));
		}

		/// <summary>
		/// Returns the text of a ciphertext made by Encrypt, or null for null.
		/// </summary>
		public static string Decrypt(string text)
		{
			if (text == null)
				return null;

			byte[] cipher = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(Transform(cipher, false));
		}
		#endregion

		#region Private Methods
		private static byte[] Transform(byte[] data, bool encrypt)
		{
			using (Rijndael rijndael = Rijndael.Create())
			{
				ICryptoTransform transform = encrypt ? rijndael.CreateEncryptor(Key, IV) : rijndael.CreateDecryptor(Key, IV);
				using (MemoryStream stream = new MemoryStream())
				{
					using (CryptoStream crypto = new CryptoStream(stream, transform, CryptoStreamMode.Write))
					{
						crypto.Write(data, 0, data.Length);
					}
					return stream.ToArray();
				}
			}
		}
		#endregion
	}
}
