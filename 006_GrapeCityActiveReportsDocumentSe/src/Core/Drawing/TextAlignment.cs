namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// Horizontal alignment of text.
	/// </summary>
	public enum TextAlignment
	{
		Left,
		Center,
		Right,
		Justify,
		Distributed
	}
}
