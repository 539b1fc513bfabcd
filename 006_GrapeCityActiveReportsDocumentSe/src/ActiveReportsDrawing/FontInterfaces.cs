namespace GrapeCity.ActiveReports.Drawing.Core
{
	/// <summary>
	/// Gives the fonts for a font description.
	/// </summary>
	public interface IFontsFactory
	{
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
	}
}

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Resolves the fonts of a document by family name and style.
	/// </summary>
	public interface IFontResolver
	{
	}
}
