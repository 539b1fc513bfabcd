/*
 * Plain settings holders for the page report PDF export: output version and compression, document
 * metadata, viewer preferences and encryption. They carry only values and their defaults; nothing
 * here checks or combines them.
 */
using System.IO.Compression;

namespace GrapeCity.ActiveReports.Export.Pdf.Settings
{
	public sealed class RenderingInfo
	{
		/// <summary>
		/// This is Page.PdfVersion, not the top-level PdfVersion enum of the same name; its default
		/// Pdf14 is that enum's first member.
		/// </summary>
		public Page.PdfVersion Version { get; set; } = Page.PdfVersion.Pdf14;
		public CompressionLevel Compression { get; set; } = CompressionLevel.Optimal;
	}

	public sealed class DocumentInfo
	{
		public string Title { get; set; }
		public string Author { get; set; }
		public string Subject { get; set; }
		public string Keywords { get; set; }
		public string Application { get; set; }
		public string DocumentToAddBeforeReport { get; set; }
		public string DocumentToAddAfterReport { get; set; }
	}

	/// <summary>
	/// How a PDF viewer shows the document when it opens it.
	/// </summary>
	public sealed class ViewerPreferences
	{
		public bool HideToolbar { get; set; }
		public bool HideMenubar { get; set; }
		public bool HideWindowUI { get; set; }
		public bool FitWindow { get; set; }
		/// <summary>The rendering setting SizeToFit, which asks for the same as FitWindow.</summary>
		public bool SizeToFit { get; set; }
		public bool CenterWindow { get; set; }
		public bool DisplayTitle { get; set; }
	}

	public sealed class SecurityInfo
	{
		public bool Encrypt { get; set; }
		public string UserPassword { get; set; }
		public string OwnerPassword { get; set; }
		/// <summary>
		/// Default sets all seven permission flags, so an encrypted file grants every permission
		/// unless this is narrowed.
		/// </summary>
		public PdfPermissions Permissions { get; set; } = PdfPermissions.Default;
	}
}
