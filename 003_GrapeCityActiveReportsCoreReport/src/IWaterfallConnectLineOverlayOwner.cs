/*
 * An overlay definition that supplies the connector options for waterfall connecting lines.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IWaterfallConnectLineOverlayOwner : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		IConnectorOption _getWaterfallConnectLineOverlayOption();
	}
}
