namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	/// <summary>
	/// How PdfRenderingExtension embeds the fonts of the report in the PDF file.
	/// </summary>
	public enum FontEmbedding
	{
		None,
		Partial,
		All
	}
}
