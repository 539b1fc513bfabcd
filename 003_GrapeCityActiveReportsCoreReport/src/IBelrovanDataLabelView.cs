/*
 * Data label definition that also supplies a Belrovan data label layout option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IBelrovanDataLabelView : IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
  {
    IDataLabelLayout _getBelrovanDataLabelOption();
  }
}
