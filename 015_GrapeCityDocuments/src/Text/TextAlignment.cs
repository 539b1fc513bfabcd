namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Where lines sit across the layout width, in reading direction.
	/// </summary>
	public enum TextAlignment
	{
		Leading,
		Trailing,
		Center
	}
}
