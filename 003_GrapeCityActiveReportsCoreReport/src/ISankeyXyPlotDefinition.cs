/*
 * XY Sankey definition adding a node gap and a node width.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyXyPlotDefinition : ISankeyPlotDataModel
  {
    double _nodeGap { get; }

    double _nodeWidth { get; }
  }
}
