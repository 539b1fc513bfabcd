namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// A font that text may be set in, known by its family name.
	/// </summary>
	public class Font
	{
		public Font(string fontFamilyName)
		{
			FontFamilyName = fontFamilyName;
		}

		public string FontFamilyName { get; }
	}
}
