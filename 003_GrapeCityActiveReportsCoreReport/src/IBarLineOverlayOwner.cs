/*
 * An overlay definition that exposes the styled options for a bar-line overlay.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IBarLineOverlayOwner : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		IStyledElement _getBarLineOverlayOption();
	}
}
