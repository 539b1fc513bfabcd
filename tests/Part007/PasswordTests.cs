/*
 * Checks that a workbook saved with a password is an encrypted compound file rather than a plain
 * xlsx package, that only the right password opens it, and that an overlong password is refused
 * for the binary format. Decrypt reads two streams of the compound file with OpenMcdf, derives the
 * AES key with Key, compares the decrypted verifier with its decrypted hash and only then decrypts
 * the package, whose first eight bytes give its real length.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using OpenMcdf;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;
using Xunit;

namespace Tests.Part007
{
	public class PasswordTests
	{
		static byte[] ReadAll(Stream stream)
		{
			var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			return buffer.ToArray();
		}

		/// <summary>
		/// AES in ECB mode with no padding, so data must be a whole number of 16-byte blocks; the
		/// 16-byte key from Key selects AES-128.
		/// </summary>
		static byte[] Aes(byte[] key, byte[] data)
		{
			using (var aes = System.Security.Cryptography.Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				aes.Key = key;
				using (var decryptor = aes.CreateDecryptor())
					return decryptor.TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>
		/// The key of the standard encryption of Office Open XML files: SHA-1 over salt and
		/// password, 50000 rounds, a block number, then the 0x36 derivation cut to 128 bits.
		/// </summary>
		static byte[] Key(string password, byte[] salt)
		{
			using (var sha1 = SHA1.Create())
			{
				var hash = sha1.ComputeHash(salt.Concat(Encoding.Unicode.GetBytes(password)).ToArray());
				// Each round hashes the round number, as four bytes in the machine's byte order,
				// followed by the previous hash.
				for (int i = 0; i < 50000; i++)
					hash = sha1.ComputeHash(BitConverter.GetBytes(i).Concat(hash).ToArray());
				// The four zero bytes are block number 0.
				hash = sha1.ComputeHash(hash.Concat(new byte[4]).ToArray());
				// The 20-byte hash is padded with zeros to 64 bytes and every byte is XORed with
				// 0x36; the first 16 bytes of the hash of that buffer are the key.
				var buffer = Enumerable.Range(0, 64).Select(i => (byte)(0x36 ^ (i < hash.Length ? hash[i] : 0))).ToArray();
				return sha1.ComputeHash(buffer).Take(16).ToArray();
			}
		}

		/// <summary>
		/// The xlsx package inside an encrypted file, or null when the password does not match
		/// the file's verifier.
		/// </summary>
		static byte[] Decrypt(byte[] file, string password)
		{
			using (var root = RootStorage.Open(new MemoryStream(file)))
			{
				var info = ReadAll(root.OpenStream(StringDecoder.GetString(20677)));
				var package = ReadAll(root.OpenStream(StringDecoder.GetString(20628)));
				// EncryptionInfo ends with: salt size, salt, encrypted verifier, hash size, encrypted hash.
				var end = info.Length;
				// With a 16-byte salt the offsets from the end are: salt at end-68, encrypted
				// verifier at end-52, the 4-byte hash size at end-36 and the 32-byte encrypted
				// hash at end-32.
				var salt = info.Skip(end - 68).Take(16).ToArray();
				var verifier = Aes(Key(password, salt), info.Skip(end - 52).Take(16).ToArray());
				var hash = Aes(Key(password, salt), info.Skip(end - 32).ToArray());
				using (var sha1 = SHA1.Create())
					if (!sha1.ComputeHash(verifier).SequenceEqual(hash.Take(20)))
						return null;
				// The package stream starts with the plain size as an Int64; the decrypted bytes
				// after it run to whole blocks, so they are cut back to that size.
				var size = BitConverter.ToInt64(package, 0);
				return Aes(Key(password, salt), package.Skip(8).ToArray()).Take((int)size).ToArray();
			}
		}

		[Fact]
		public void WorkbookSavedWithPasswordOpensOnlyWithIt()
		{
			var workbook = WorkbookTests.SmallWorkbook();
			workbook.Security.Password = "s3cret";
			var stream = new MemoryStream();
			workbook.Save(stream);
			var file = stream.ToArray();

			// The saved file is not a zip package, so the SDK cannot open it before it is
			// decrypted.
			Assert.ThrowsAny<Exception>(() => SpreadsheetDocument.Open(new MemoryStream(file), false));
			Assert.Null(Decrypt(file, "wrong"));
			using (var document = SpreadsheetDocument.Open(new MemoryStream(Decrypt(file, "s3cret")), false))
				Assert.Equal("Sales", WorkbookTests.Text(document, WorkbookTests.Cell(document, "A1")));
		}

		[Fact]
		public void TooLongPasswordIsRefused()
		{
			var workbook = WorkbookTests.SmallWorkbook();
			workbook.FileFormat = GrapeCity.SpreadBuilder.FileFormat.Xls97Plus;
			// Sixteen characters are refused for the Xls97Plus format when Save runs, not when the
			// password is set.
			workbook.Security.Password = new string('x', 16);
			Assert.Throws<GrapeCity.SpreadBuilder.InvalidPasswordException>(() => workbook.Save(new MemoryStream()));
		}
	}
}
