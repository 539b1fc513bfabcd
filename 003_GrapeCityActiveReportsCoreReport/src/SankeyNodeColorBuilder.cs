/*
 * Chooses a Sankey node's color. The plot definition's node value color provider maps the node's
 * value first. When that gives null, the node takes the next color from the definition's node
 * color iterator, or from the plot area's iterator if the definition has none.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Attributes;
using GrapeCity.DataVisualization.Chart.Utilities;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Globalization;
using GrapeCity.DataVisualization.Chart.CommonView.Layout;
using GrapeCity.DataVisualization.Expression;
using Ex = GrapeCity.ActiveReports.Core.Data.ExpressionInfo;
using GrapeCity.ActiveReports.Core;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SankeyNodeColorBuilder : INodeColorBuilder
	{
		public IColor _buildNodeColor(ISankeyNodeView a)
		{
			var plotView = a._getSankeyPlotView();
			var color = plotView._getSankeyPlotDefinition()._nodeValueColorProvider._colorWithValue(a._value);
			return color ?? GetNodeColorIterator(plotView).Next(ChartDataLoader.GetIntValue(1) != 0);
		}
		private IColorIterator GetNodeColorIterator(ISankeyPlotView a) => a._getSankeyPlotDefinition()._nodeColorIterator() ?? a._getLayoutView()._getPlotAreaView()._colorIterator;
	}
}
