/*
 * Makes a self-signed RSA certificate with BouncyCastle, saved as PKCS#12 under the shared
 * Password, and returns pdfsig's report on a signed PDF so that tests can search its text.
 */
using System;
using System.Diagnostics;
using System.IO;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Tests.Part014
{
	// A self-signed signing certificate, and the signatures of a PDF as poppler's pdfsig reads them.
	internal static class Signing
	{
		public const string Password = "secret";

		// The certificate with its private key as PKCS#12 bytes (Password protects them).
		public static byte[] Pfx(string commonName)
		{
			// Creates a 2048-bit RSA key pair. Issuer and subject share one name, so the
			// certificate is signed with its own key.
			var generator = new RsaKeyPairGenerator();
			generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
			var keys = generator.GenerateKeyPair();
			var name = new X509Name("CN=" + commonName);
			var certificate = new X509V3CertificateGenerator();
			certificate.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.One);
			certificate.SetIssuerDN(name);
			certificate.SetSubjectDN(name);
			// The certificate is valid from one day before to one day after it is made, so it is
			// current while the tests run.
			certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
			certificate.SetNotAfter(DateTime.UtcNow.AddDays(1));
			certificate.SetPublicKey(keys.Public);
			var store = new Pkcs12StoreBuilder().Build();
			// The private key is stored under one alias together with a chain made of just this
			// certificate.
			store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private),
				new[] { new X509CertificateEntry(certificate.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private))) });
			using (var stream = new MemoryStream())
			{
				store.Save(stream, Password.ToCharArray(), new SecureRandom());
				return stream.ToArray();
			}
		}

		public static string PdfSig(string file)
		{
			using (var process = Process.Start(new ProcessStartInfo("pdfsig", "\"" + file + "\"") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
			{
				// Only standard output is returned; pdfsig's exit code is not checked.
				var text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return text;
			}
		}
	}
}
