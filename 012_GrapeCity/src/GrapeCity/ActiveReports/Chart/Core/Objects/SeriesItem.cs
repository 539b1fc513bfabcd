using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The drawing style of a series or of one of its points.
	/// </summary>
	internal abstract class SeriesItem : SeriesElement
	{
	}
}
