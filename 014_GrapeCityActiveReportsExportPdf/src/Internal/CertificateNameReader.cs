/*
 * Parses a .NET X509 certificate with BouncyCastle and reads its subject, either as the first
 * common-name value or as the whole distinguished-name string.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{

	internal class CertificateNameReader
	{
		Org.BouncyCastle.X509.X509Certificate _readableCert;

		public CertificateNameReader( X509Certificate2 certificate )
		{
			// The parser field is initialized before this body runs, even though it is declared
			// further down.
			_readableCert = parser.ReadCertificate( certificate.RawData );
		}

		public string GetName()
		{
			foreach( Asn1Set set in (Asn1Sequence) GetSubject( _readableCert.GetTbsCertificate() ) )
			{
				for( int i = 0; i < set.Count; i++ )
				{
					Asn1Sequence seq = (Asn1Sequence) set[i];
					if( seq[0].Equals( _cn ) )
						return ( (DerStringBase) seq[1] ).GetString();
				}
			}
			// Null when no subject attribute matches the common-name identifier.
			return null;
		}

		public string GetDistinguishedName()
		{
			return _readableCert.SubjectDN.ToString();
		}

		static Asn1Object GetSubject( byte[] enc )
		{
			Asn1InputStream inStr = new Asn1InputStream( new MemoryStream( enc ) );
			Asn1Sequence seq = (Asn1Sequence) inStr.ReadObject();
			// A TBSCertificate starts with an optional explicitly tagged version, so the subject
			// is element 5 when the version is present and element 4 when it is not.
			return (Asn1Object) seq[seq[0] is DerTaggedObject ? 5 : 4];
		}

		private readonly DerObjectIdentifier _cn = new DerObjectIdentifier( "2.5.4.3" );
		X509CertificateParser parser = new X509CertificateParser();
	}
}
