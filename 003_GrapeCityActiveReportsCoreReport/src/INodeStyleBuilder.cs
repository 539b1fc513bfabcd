/*
 * Builds a Sankey node's style for four states, normal, hover, selected and unselected, and
 * exposes a node color builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface INodeStyleBuilder
  {
    INodeColorBuilder _nodeColorBuilder { get; }

    IStyle2 _buildNodeStyle(ISankeyNodeView nodeView);

    IStyle2 _buildNodeHoverStyle(ISankeyNodeView nodeView);

    IStyle2 _buildNodeSelectedStyle(ISankeyNodeView nodeView);

    IStyle2 _buildNodeUnselectedStyle(ISankeyNodeView nodeView);
  }
}
