namespace GrapeCity.ActiveReports.Core.Document.Drawing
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
