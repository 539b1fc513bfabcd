/*
 * Colors a Sankey chart. Every node gets the same linear gradient, which the constructor builds
 * once from two decoded color stops at positions read from ChartDataLoader. Each link takes the
 * palette color of its source node.
 */
using GrapeCity.ActiveReports.Core.Export.Drawing.V2;
using System.Collections.Generic;
using System.Linq.Expressions;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Charts.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Charts;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class PaletteColorProvider:SankeyFlowColorBuilder
{
	private readonly IColor _nodeGradient;
	public PaletteColorProvider()
	{
		_nodeGradient=CreateNodeGradient();
	}
	private IColor CreateNodeGradient()
	{
		System.Collections.Generic.List<IColorStop>stops=new System.Collections.Generic.List<IColorStop>(){new ColorStop(TextResources.DecodeText("",60175),ChartDataLoader.GetDoubleValue(0)),new ColorStop(TextResources.DecodeText("",62115),ChartDataLoader.GetDoubleValue(1))};return LinearGradient._fromDegree(ChartDataLoader.GetDoubleValue(0),stops);
	}
	protected override IColor GetNodePaletteColor(ISankeyNodeView node)
	{
		return _nodeGradient;
	}
	protected override IColor GetLinkGradientColor(ISankeyNodeView source,ISankeyNodeView target)
	{
		// Only the source node matters here, and a source without a palette color yields null.
		IColor color=source._paletteColor;
		if(color!=null)
		{
			return color;
		}
		return null;
	}
}
}
