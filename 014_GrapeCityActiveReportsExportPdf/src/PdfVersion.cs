namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// The version of the PDF file that PdfExport writes.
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
}
