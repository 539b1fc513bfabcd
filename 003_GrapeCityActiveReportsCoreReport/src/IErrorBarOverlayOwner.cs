/*
 * An overlay definition that supplies the error bar configuration.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IErrorBarOverlayOwner : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		IErrorBarConfig _getErrorBarOption();
	}
}
