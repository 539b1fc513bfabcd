/*
 * Makes a SankeyNodeLabelLayout for radial sankey nodes only, and returns null for any other node
 * view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization;

    internal class NodeLabelViewBuilder : ISankeyLabelBuilder
    {
        public ISankeyLabelView _buildNodeLabelView(ISankeyNodeView node, string text, DataLabelOptions2 container) { if (node is ISankeyRadialNodeView) return new SankeyNodeLabelLayout((ISankeyRadialNodeView)node, text, container); return null; }
    }
}
