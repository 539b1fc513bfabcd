/*
 * Fills and strokes a Sankey flow from its source node's internal style, but only when the color
 * mode equals one of two values read from ChartDataLoader. For any other mode the style is left
 * unchanged.
 */
using GrapeCity.ActiveReports.Core.Export.Drawing.V2;
using System.Linq.Expressions;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Charts.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Charts;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal partial class SankeyNodeStyleProcessor:SankeyPointStyleBuilder
{
	protected override void ApplyGradientStyles(IStyle2 style,ISankeyFlowView flow,GrapeCity.DataVisualization.Options.SankeyColorMode colorMode,IMarkerStyle markerStyle)
	{
		if((int)colorMode==ChartDataLoader.GetIntValue(1)||(int)colorMode==ChartDataLoader.GetIntValue(14))
		{
			ApplyFillAndStroke(style,flow._getSourceNodeView()._internalStyle());
		}
	}
}
}
