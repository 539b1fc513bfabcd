namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	/// <summary>
	/// The version or conformance level of the PDF file that PdfRenderingExtension writes.
	/// </summary>
	public enum PdfVersion
	{
		Pdf14,
		PDFA1a,
		PDFA1b,
		PDFA2a,
		PDFA2b,
		PDFA2u,
		PDFA3a,
		PDFA3b,
		PDFA3u,
		PDFUA1,
		Version1_9
	}
}
