/*
 * A cartesian series view that also reports its bar's index within a cluster, as a double.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IBarClusterView : ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		double _getBarIndexInCluster();
	}
}
