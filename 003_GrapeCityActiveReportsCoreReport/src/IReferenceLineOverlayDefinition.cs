/*
 * An overlay definition, also a legend overlay host, that supplies reference line options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IReferenceLineOverlayDefinition : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		ReferenceLineOption _getReferenceLineOverlayOption();
	}
}
