/*
 * Builds a Sankey node's label text from the node view and its text options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface INodeLabelBuilder
  {
    string _buildNodeLabelText(ISankeyNodeView nodeView, DataLabelOptions2 textOption);
  }
}
