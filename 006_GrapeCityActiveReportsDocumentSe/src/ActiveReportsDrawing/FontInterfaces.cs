using GrapeCity.ActiveReports.Drawing;

namespace GrapeCity.ActiveReports.Drawing.Core
{
	/// <summary>
	/// Gives the fonts for a font description.
	/// </summary>
	public interface IFontsFactory
	{
		/// <summary>
		/// Gets the fonts for the description, the best match first; null when the factory has none.
		/// </summary>
		GrapeCity.Documents.Text.FontCollection GetFonts(FontInfo fontInfo);
	}

	/// <summary>
	/// Says which fonts text may fall back to.
	/// </summary>
	public interface IFontScope
	{
		/// <summary>
		/// Gets the fonts that text may fall back to.
		/// </summary>
		GrapeCity.Documents.Text.FontFallbackScope FontFallbackScope { get; }

		/// <summary>
		/// Gets whether end-user-defined characters (EUDC) are looked up.
		/// </summary>
		bool WithEudc { get; }
	}

	/// <summary>
	/// Gives the fonts that every document may use.
	/// </summary>
	public interface IGlobalFontsProvider
	{
		/// <summary>
		/// Gets the fonts every document may use; null when there are none besides the system's.
		/// </summary>
		GrapeCity.Documents.Text.FontCollection GetFonts();
	}
}

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Resolves the fonts of a document by family name and style.
	/// </summary>
	public interface IFontResolver
	{
		/// <summary>
		/// Gets the fonts of the family in the style, the best match first; null when it has none.
		/// </summary>
		GrapeCity.Documents.Text.FontCollection GetFonts(string familyName, bool isBold, bool isItalic);
	}
}
