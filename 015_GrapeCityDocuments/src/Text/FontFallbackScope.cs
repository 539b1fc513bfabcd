namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Which fonts are searched for a character the chosen font lacks.
	/// </summary>
	public enum FontFallbackScope
	{
		Document,
		PerDocument,
		AllFonts
	}
}
