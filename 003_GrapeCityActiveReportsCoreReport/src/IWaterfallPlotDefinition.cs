/*
 * A cartesian plot definition for waterfall charts that also implements the area chart model and
 * supplies connector settings. It comes with a plot view that returns this definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IWaterfallPlotDefinition : IAreaChartModel, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
	{
		IConnectorSettings _getWaterfallOption();
	}
	internal interface IWaterfallPlotView : IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IWaterfallPlotDefinition _getWaterfallPlotDefinition();
	}
}
