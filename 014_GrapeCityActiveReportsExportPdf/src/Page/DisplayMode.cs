namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	/// <summary>
	/// The panels a PDF viewer shows when it opens a document written by PdfRenderingExtension.
	/// </summary>
	public enum DisplayMode
	{
		None
	}
}
