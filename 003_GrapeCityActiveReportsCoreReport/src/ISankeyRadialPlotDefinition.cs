/*
 * Radial Sankey definition adding node height as a percentage of radius and node gap in radians.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyRadialPlotDefinition : ISankeyPlotDataModel
  {
    double _nodeHeightInPercentageOfRadius { get; }

    double _nodeGapInRadian { get; }
  }
}
