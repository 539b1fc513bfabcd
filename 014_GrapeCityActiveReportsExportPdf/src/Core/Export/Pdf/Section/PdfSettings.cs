/*
 * Holds what the core PDF writer is told about one export, as settable properties grouped into
 * option objects. The page report export's ToCoreSettings builds a PdfSettings and copies its
 * document info, viewer preferences, print presets, watermark, security, attachments and signing
 * into it field by field. The nested objects and both lists are created with the settings and have
 * no setter, so callers fill them in place; the lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using GrapeCity.ActiveReports.Export.Pdf;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using DisplayMode = GrapeCity.ActiveReports.Export.Pdf.Section.DisplayMode;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using FontStyle = GrapeCity.ActiveReports.Document.Drawing.FontStyle;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Section
{
	/// <summary>
	/// The PDF versions the core writer knows; PdfExport maps its own version onto these by name.
	/// </summary>
	public enum PdfVersion
	{
		Pdf11,
		Pdf12,
		Pdf13,
		Pdf14,
		Pdf15,
		Pdf16,
		Pdf17,
		PDFA1a,
		PDFA1b
	}

	/// <summary>
	/// Everything the core writer needs to know to write a section document as PDF.
	/// </summary>
	public sealed class PdfSettings
	{
		/// <summary>
		/// Pdf14 when no caller sets a version.
		/// </summary>
		public PdfVersion Version { get; set; } = PdfVersion.Pdf14;
		public string NeverEmbedFonts { get; set; }
		public bool PrintOnOpen { get; set; }
		/// <summary>False: the page contents are written uncompressed.</summary>
		public bool Compress { get; set; } = true;
		/// <summary>Quality of the JPEG images, 1 to 100.</summary>
		public int ImageQuality { get; set; } = 100;
		public DocumentOptions Options { get; } = new DocumentOptions();
		public Watermark Watermark { get; } = new Watermark();
		public Security Security { get; } = new Security();
		public PrintPresets PrintPresets { get; } = new PrintPresets();
		/// <summary>
		/// The page export adds one entry per attachment of its settings; Content is assigned, so
		/// the entry shares the caller's byte array.
		/// </summary>
		public List<AttachmentInfo> Attachments { get; } = new List<AttachmentInfo>();
		public List<AdditionalMetadataInfo> AdditionalMetadata { get; } = new List<AdditionalMetadataInfo>();
		public Signature Signature { get; } = new Signature();
	}

	public sealed class DocumentOptions
	{
		public string Title { get; set; }
		public string Author { get; set; }
		public string Subject { get; set; }
		public string Keywords { get; set; }
		public string Application { get; set; }
		/// <summary>
		/// The page export sets this when its viewer preferences ask for FitWindow or SizeToFit.
		/// </summary>
		public bool FitWindow { get; set; }
		public DisplayMode DisplayMode { get; set; }
		public bool HideMenubar { get; set; }
		public bool HideToolbar { get; set; }
		public bool CenterWindow { get; set; }
		public bool DisplayTitle { get; set; }
		public bool HideWindowUI { get; set; }
	}

	public sealed class Watermark
	{
		public bool PrintOnly { get; set; }
		/// <summary>
		/// The page export sets Italic when the source font style is exactly Italic and Regular for
		/// any other style; name, size and style keep their defaults when the watermark has no
		/// font.
		/// </summary>
		public FontStyle FontStyle { get; set; }
		public string Text { get; set; }
		public float FontSize { get; set; }
		public string FontName { get; set; }
		public Color Color { get; set; }
		public float Angle { get; set; }
	}

	public sealed class Security
	{
		public bool Encrypt { get; set; }
		public PdfPermissions Permissions { get; set; }
		public string UserPassword { get; set; }
		public string OwnerPassword { get; set; }
	}

	public sealed class PrintPresets
	{
		public Enums.DuplexMode DuplexMode { get; set; }
		public Enums.PageScaling PageScaling { get; set; }
		public Enums.NumberOfCopies NumberOfCopies { get; set; }
		public string PrintPageRange { get; set; }
		public bool PaperSourceByPageSize { get; set; }
	}

	public sealed class AttachmentInfo
	{
		public string Name { get; set; }
		public string MIMEType { get; set; }
		public DateTime? CreationDate { get; set; }
		public DateTime? ModificationDate { get; set; }
		public Relationship Relationship { get; set; }
		public byte[] Content { get; set; }
		public string Description { get; set; }
	}

	public sealed class AdditionalMetadataInfo
	{
		public string Value { get; set; }
		public string Key { get; set; }
		public AdditionalMetadataNamespace Namespace { get; set; }
	}

	public sealed class Signature
	{
		public string Location { get; set; }
		public string Reason { get; set; }
		public string SignerName { get; set; }
		public string ContactInfo { get; set; }
		public X509Certificate2 Certificate { get; set; }
		public string SigningDateTime { get; set; }
		public CertificationLevel SignatureCertificationLevel { get; set; }
		public SignatureFormat SignatureFormat { get; set; }
		/// <summary>
		/// The page export picks SHA256, SHA384 or SHA512 when the signing info's identifier equals
		/// that algorithm's dotted OID (for example "2.16.840.1.101.3.4.2.2" gives SHA384), and
		/// SHA1 for any other value.
		/// </summary>
		public SignatureDigestAlgorithm SignatureDigestAlgorithm { get; set; }
		/// <summary>
		/// Keeps null fields when the signing info has no time stamp; otherwise the page export
		/// parses the server text with new Uri, which throws on text that is not an absolute URI.
		/// </summary>
		public SignatureTimeStamp TimeStamp { get; } = new SignatureTimeStamp();
		public SignatureStamp Stamp { get; } = new SignatureStamp();
	}

	public sealed class SignatureTimeStamp
	{
		public string Password { get; set; }
		public string UserName { get; set; }
		public Uri ServerUrl { get; set; }
	}

	public sealed class SignatureStamp
	{
		public VisibilityType VisibilityType { get; set; }
		public string Text { get; set; }
		/// <summary>
		/// The stamp image's encoded bytes, or null when the stamp has no image.
		/// </summary>
		public byte[] ImageBytes { get; set; }
		/// <summary>
		/// Null unless the stamp has a font; the page export rebuilds it from family, size and an
		/// italic-or-regular style.
		/// </summary>
		public DrawingFont Font { get; set; }
		public RectangleF Bounds { get; set; }
		public int PageIndex { get; set; }
		public Color TextColor { get; set; }
		public Alignment TextAlignment { get; set; }
		public RectangleF TextRectangle { get; set; }
		public Alignment ImageAlignment { get; set; }
		public RectangleF ImageRectangle { get; set; }
	}
}
