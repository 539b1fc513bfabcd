/*
 * Creates a label view for a Sankey node from given text and text options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyLabelBuilder
  {
    ISankeyLabelView _buildNodeLabelView(ISankeyNodeView nodeView, string text, DataLabelOptions2 textOption);
  }
}
