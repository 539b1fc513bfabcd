using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Encrypts an xlsx package with a password the way the standard encryption of Office Open
	/// XML files does it: AES-128 in ECB mode with a key made from the password by SHA-1, and a
	/// verifier that tells whether a password is the right one.
	/// </summary>
	internal static class OpenXmlEncryptor
	{
		const int KeySize = 16;
		const int SpinCount = 50000;

		/// <summary>
		/// Returns the encrypted package (padded to 16-byte blocks) with the random salt, the
		/// encrypted verifier and the encrypted SHA-1 of the verifier.
		/// </summary>
		public static byte[] EncryptToBytes(Stream input, string password, out byte[] salt, out byte[] pwv, out byte[] pwvh)
		{
			salt = new byte[16];
			var verifier = new byte[16];
			using (var random = RandomNumberGenerator.Create())
			{
				random.GetBytes(salt);
				random.GetBytes(verifier);
			}
			var key = DeriveKey(password, salt);
			pwv = Encrypt(key, verifier);
			using (var sha1 = SHA1.Create())
			{
				var hash = new byte[32];
				sha1.ComputeHash(verifier).CopyTo(hash, 0);
				pwvh = Encrypt(key, hash);
			}
			var data = new MemoryStream();
			input.CopyTo(data);
			var padded = new byte[(data.Length + 15) / 16 * 16];
			Array.Copy(data.GetBuffer(), padded, data.Length);
			return Encrypt(key, padded);
		}

		internal static byte[] DeriveKey(string password, byte[] salt)
		{
			using (var sha1 = SHA1.Create())
			{
				var hash = sha1.ComputeHash(Concat(salt, Encoding.Unicode.GetBytes(password)));
				for (int i = 0; i < SpinCount; i++)
					hash = sha1.ComputeHash(Concat(BitConverter.GetBytes(i), hash));
				hash = sha1.ComputeHash(Concat(hash, BitConverter.GetBytes(0)));
				var x1 = sha1.ComputeHash(Pad(hash, 0x36));
				var key = new byte[KeySize];
				Array.Copy(x1, key, KeySize);
				return key;
			}
		}

		static byte[] Pad(byte[] hash, byte fill)
		{
			var buffer = new byte[64];
			for (int i = 0; i < buffer.Length; i++)
				buffer[i] = (byte)(fill ^ (i < hash.Length ? hash[i] : 0));
			return buffer;
		}

		static byte[] Concat(byte[] a, byte[] b)
		{
			var result = new byte[a.Length + b.Length];
			a.CopyTo(result, 0);
			b.CopyTo(result, a.Length);
			return result;
		}

		static byte[] Encrypt(byte[] key, byte[] data)
		{
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				aes.Key = key;
				using (var encryptor = aes.CreateEncryptor())
					return encryptor.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}
}
