namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// Where an element sits in its space; the values match the chart's Alignment, so one is
	/// cast to the other.
	/// </summary>
	internal enum Alignment
	{
		Center = 1,
		Top,
		Bottom,
		Left,
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
