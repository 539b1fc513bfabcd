/*
 * Makes a SankeyLabelView for XY sankey nodes only, and returns null for any other node view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization;

    internal class NodeTextLabelViewBuilder : ISankeyLabelBuilder
    {
        public ISankeyLabelView _buildNodeLabelView(ISankeyNodeView node, string text, DataLabelOptions2 container) { if (node is ISankeyXyNodeView) return new SankeyLabelView((ISankeyXyNodeView)node, text, container); return null; }
    }
}
