/*
 * Builds a string cluster key from a bar series view, a series model and an axis mode. The
 * delegate does the same without the mode.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IClusterKeyBuilder : IInterfaceQuery
	{
		string _buildClusterKey(IBarSeriesView viewgroup, ICartesianSeriesDataModel series, AxisMode primary);
	}
	internal delegate string ClusterKeyFactory(IBarSeriesView view, ICartesianSeriesDataModel series);

}
