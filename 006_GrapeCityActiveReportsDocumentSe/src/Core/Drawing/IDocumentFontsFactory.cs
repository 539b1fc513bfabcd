using GrapeCity.Documents.Text;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gc
{
	/// <summary>
	/// Gives the fonts for the fonts of a document.
	/// </summary>
	public interface IDocumentFontsFactory
	{
		/// <summary>
		/// Gets the fonts for the document font, the best match first; null when there are none.
		/// </summary>
		FontCollection GetFonts(ActiveReports.Document.Drawing.Font font);

		/// <summary>
		/// Gets the fonts that text may fall back to.
		/// </summary>
		FontFallbackScope Scope { get; }
	}

	/// <summary>
	/// Gives the fonts that every document may use.
	/// </summary>
	public interface IDocumentGlobalFontsProvider
	{
		FontCollection GetFonts();
	}
}
