namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Whether a figure's outline goes back to its first point.
	/// </summary>
	public enum FigureEnd
	{
		Open,
		Closed
	}
}
