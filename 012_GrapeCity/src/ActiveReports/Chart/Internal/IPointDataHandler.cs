using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// An item whose values come from the point being built, handed to it first.
	/// </summary>
	internal interface IPointDataHandler
	{
		void SetPoint(PointData point);
	}
}
