/*
 * Computes a color for one Sankey node view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface INodeColorBuilder
  {
    IColor _buildNodeColor(ISankeyNodeView nodeView);
  }
}
