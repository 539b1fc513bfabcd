/*
 * An overlay definition, also a legend overlay host, that supplies reference band options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IReferenceBandOverlayOwner : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		ReferenceBandOption _getReferenceBandOverlayOption();
	}
}
