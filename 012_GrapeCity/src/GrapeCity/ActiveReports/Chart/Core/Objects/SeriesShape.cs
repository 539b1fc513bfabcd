namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// A shape a series renderer hands to the layout to draw.
	/// </summary>
	internal abstract class SeriesShape
	{
	}
}
