/*
 * A data label definition that returns its data label options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPlotConfigTextOwner : IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		DataLabelOptions2 _getPlotConfigTextOption();
	}
}
