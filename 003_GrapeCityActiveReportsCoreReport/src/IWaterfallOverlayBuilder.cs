/*
 * Builds a waterfall overlay definition from a plot definition. The holder exposes a settable
 * waterfall type string on a chart item.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IWaterfallOverlayBuilder : IInterfaceQuery
	{
		IOverlayDefinition _buildWaterfallOverlayDefinition(IPlotDefinition2 plotDefinition);
	}
	internal interface IWaterfallTypeHolder : IChartItem, IElementView, IChartBinding, IInterfaceQuery
	{
		string waterfallType { get; set; }
	}
}
