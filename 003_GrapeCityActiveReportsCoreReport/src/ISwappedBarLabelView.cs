/*
 * Data label definition that supplies a floating box label option for swapped bars.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISwappedBarLabelView : IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
  {
    IBoxLabel _getBelrovanSwappedBarFloatingDataLabelOption();
  }
}
