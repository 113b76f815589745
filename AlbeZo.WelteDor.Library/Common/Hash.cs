using System;
using System.Security.Cryptography;
using System.Text;

namespace AlbeZo.WelteDor.Common
{
	/// <summary>
	/// Salted hashes of text. A result is the Base64 of the digest followed by the salt, so a
	/// stored hash carries the salt that VerifyHash needs.
	/// </summary>
	public class Hash
	{
		#region Constants
		private const int SaltSize = 8;
		#endregion

		#region Public Methods
		/// <summary>
		/// Hashes the text with the named algorithm (e.g. "SHA256") and the salt; a null salt
		/// takes a new random one.
		/// </summary>
		public static string ComputeHash(string text, string algorithm, byte[] salt)
		{
			if (salt == null)
			{
				salt = new byte[SaltSize];
				new RNGCryptoServiceProvider().GetBytes(salt);
			}

			byte[] textBytes = Encoding.UTF8.GetBytes(text);
			byte[] saltedText = new byte[textBytes.Length + salt.Length];
			textBytes.CopyTo(saltedText, 0);
			salt.CopyTo(saltedText, textBytes.Length);

			byte[] digest = HashAlgorithm.Create(algorithm).ComputeHash(saltedText);
			byte[] result = new byte[digest.Length + salt.Length];
			digest.CopyTo(result, 0);
			salt.CopyTo(result, digest.Length);

			return Convert.ToBase64String(result);
		}

		/// <summary>
		/// True when the text, hashed with the salt kept in the given hash, gives that hash.
		/// </summary>
		public static bool VerifyHash(string text, string algorithm, string hash)
		{
			byte[] hashBytes = Convert.FromBase64String(hash);
			int digestSize = HashAlgorithm.Create(algorithm).HashSize / 8;
			if (hashBytes.Length <= digestSize)
				return false;

			byte[] salt = new byte[hashBytes.Length - digestSize];
			Array.Copy(hashBytes, digestSize, salt, 0, salt.Length);

			return ComputeHash(text, algorithm, salt) == hash;
		}
		#endregion
	}
}
