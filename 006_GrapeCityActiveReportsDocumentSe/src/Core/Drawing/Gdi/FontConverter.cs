namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi
{
	/// <summary>
	/// Converts the fonts of documents to GDI+ fonts.
	/// </summary>
	public static class FontConverter
	{
		/// <summary>
		/// The GDI+ font of the family, size (points) and style of the document font.
		/// </summary>
		public static System.Drawing.Font ToGdi(ActiveReports.Document.Drawing.Font font)
			=> new System.Drawing.Font(font.Name, font.SizeInPoints, (System.Drawing.FontStyle)font.Style, System.Drawing.GraphicsUnit.Point);
	}
}
