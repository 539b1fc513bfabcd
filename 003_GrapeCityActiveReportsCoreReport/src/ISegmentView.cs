/*
 * A segment between a previous and a next point view, compared by value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ISegmentView : IValueEquatable<ISegmentView>
	{
		ICartesianPointView Previous { get; }

		ICartesianPointView Next { get; }
	}
}
