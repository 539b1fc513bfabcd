namespace GrapeCity.ActiveReports.Drawing
{
	/// <summary>
	/// Resolves a requested font family to the family that text is drawn with.
	/// </summary>
	public interface IFontNameResolver
	{
		/// <summary>
		/// Gets the family that stands for <paramref name="fontFamily"/>, or null when none is found.
		/// </summary>
		string GetFontFamily(string fontFamily);
	}
}
