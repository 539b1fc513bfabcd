using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using TimeStamp = GrapeCity.Documents.Pdf.TimeStamp;

namespace GrapeCity.ActiveReports.Export.Pdf.Settings
{
	/// <summary>
	/// The digital signature that the page report PDF export is asked for.
	/// </summary>
	public sealed class SigningInfo
	{
		public SignatureFormat Pkcs7SignatureFormat { get; set; }
		/// <summary>The digest algorithm, as the dotted form of its identifier.</summary>
		public string HashAlgorithms { get; set; }
		public string ContactInfo { get; set; }
		public TimeStamp TimeStamp { get; set; }
		public X509Certificate2 Certificate { get; set; }
		public string Reason { get; set; }
		public string Location { get; set; }
		public string SigningDateTime { get; set; }
		public CertificationLevel SignatureCertificationLevel { get; set; }
		public SignatureStamp Stamp { get; } = new SignatureStamp();
	}

	/// <summary>
	/// The visible stamp of a signature.
	/// </summary>
	public sealed class SignatureStamp
	{
		public FontInfo Font { get; set; }
		public string Text { get; set; }
		public int PageIndex { get; set; }
		public Color TextColor { get; set; }
		public Alignment ImageAlignment { get; set; }
		public Alignment TextAlignment { get; set; }
		public RectangleF ImageRectangle { get; set; }
		public RectangleF TextRectangle { get; set; }
		public GrapeCity.Documents.Drawing.Image Image { get; set; }
		public RectangleF Bounds { get; set; }
		public VisibilityType VisibilityType { get; set; }
	}
}
