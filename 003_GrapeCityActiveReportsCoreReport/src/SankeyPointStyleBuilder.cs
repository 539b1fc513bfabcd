/*
 * Builds the drawing styles of Sankey flows for the normal, selected, unselected and hover states.
 * Each state style starts empty and layers option sets from the chart, plot and Sankey flow levels
 * in that order. For the normal style, ApplyPointColor puts a resolved color on fill and stroke,
 * and ApplyPointStyleOptions adds options chosen by the color mode. In Value mode the flow's
 * styles apply in full; in node modes, fill and stroke come from node styles and flow styles add
 * only opacity, width and dashes. Gradient mode resolves a color for each node and blends the pair
 * through the point color builder.
 */
using System;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Attributes;
using GrapeCity.DataVisualization.Chart.Utilities;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Globalization;
using GrapeCity.DataVisualization.Chart.CommonView.Layout;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using Ex = GrapeCity.ActiveReports.Core.Data.ExpressionInfo;
using GrapeCity.ActiveReports.Core;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class SankeyPointStyleBuilder : StyleApplierBase<ISankeyFlowView>
	{
		/// <summary>
		/// Starts from a style with every opacity, color and flag unset, then applies selection
		/// options from the chart-wide config, the plot config and the flow options, in that order,
		/// so the flow-level settings are applied last.
		/// </summary>
		override public IStyle2 _buildSelectedPointStyle(IChartPointView a, ISelectionStyleOption b)
		{
			IStyle2 style = default(IStyle2);
			System.Nullable<double> opacity = default(System.Nullable<double>);
			var plotView = CastToSeriesView(a);
			style = StyleBuilder._buildStyle(opacity, null, opacity, null, opacity, null, default(System.Nullable<bool>));
			ApplyStyleOption(style, plotView._getPlotView()._getDefinition()._getDvConfigOption().selectedStyle);
			ApplyStyleOption(style, plotView._getPlotView()._getDefinition()._plotConfigOption.selectedStyle);
			ApplyStyleOption(style, plotView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow.selectedStyle);
			return style;
		}
		override public IStyle2 _buildUnselectedPointStyle(IChartPointView a)
		{
			IStyle2 style = default(IStyle2);
			System.Nullable<double> opacity = default(System.Nullable<double>);
			ISankeyFlowView plotView = CastToSeriesView(a);
			style = StyleBuilder._buildStyle(opacity, null, opacity, null, opacity, null, default(System.Nullable<bool>));
			ApplyStyleOption(style, plotView._getPlotView()._getDefinition()._getDvConfigOption().unselectedStyle);
			ApplyStyleOption(style, plotView._getPlotView()._getDefinition()._plotConfigOption.unselectedStyle);
			ApplyStyleOption(style, plotView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow.unselectedStyle);
			return style;
		}
		/// <summary>
		/// Unlike the selected and unselected styles, hover has no chart-wide level; only the plot
		/// and flow hover options are layered.
		/// </summary>
		override public IStyle2 _buildHoverPointStyle(IChartPointView a)
		{
			IStyle2 style = default(IStyle2);
			System.Nullable<double> opacity = default(System.Nullable<double>);
			var plotView = CastToSeriesView(a);
			style = StyleBuilder._buildStyle(opacity, null, opacity, null, opacity, null, default(System.Nullable<bool>));
			ApplyStyleOption(style, plotView._getPlotView()._getDefinition()._plotConfigOption.hoverStyle);
			ApplyStyleOption(style, plotView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow.hoverStyle);
			return style;
		}
		override protected ISankeyFlowView CastToSeriesView(IChartPointView a) => a as ISankeyFlowView ?? throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6));
		override protected IStyle2 CreateDefaultPointStyle() => StyleBuilder._buildStyle(ChartDataLoader.GetDoubleValue(98), TextResources.DecodeText("", 63160), (double)ChartDataLoader.GetIntValue(1), TextResources.DecodeText("", 60094), (double)ChartDataLoader.GetIntValue(1), TextResources.DecodeText("", 60094), default(System.Nullable<bool>));
		override protected void ApplyPointColor(IStyle2 a, IColor b, ISankeyFlowView c)
		{
			// A null color leaves fill and stroke as they were; otherwise one color is used for
			// both.
			if (b != null)
			{
				a.Fill = b;
				a.stroke = b;
			}
		}
		override protected void ApplyPointStyleOptions(IStyle2 a, ISankeyFlowView b)
		{
			var flow = b._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow;
			var mode = flow.colorMode;
			// Value mode applies the whole flow style and then the flow's own internal style, so
			// per-flow settings are applied last.
			if (mode == SankeyColorMode.Value)
			{
				ApplyStyleOption(a, flow.style);
				ApplyStyleOption(a, b._internalStyle());
			}
			else
			{
				// In node-driven modes, the node-level style sets fill and stroke first, and the
				// endpoint nodes' styles may then replace them. Only opacity, width and dash
				// settings come from the flow styles, so a flow-level fill or stroke never
				// overrides node colors here.
				var nodeStyle = b._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node?.style;
				if (nodeStyle != null) ApplyFillAndStroke(a, nodeStyle);
				ApplyGradientStyles(a, b, mode, nodeStyle);
				ApplyOpacityAndStrokeStyle(a, flow.style);
				ApplyOpacityAndStrokeStyle(a, b._internalStyle());
			}
		}
		/// <summary>
		/// Only the fills and strokes set in the option are converted and copied; unset ones keep
		/// the style's current color.
		/// </summary>
		protected void ApplyFillAndStroke(IStyle2 a, IMarkerStyle nodeStyle)
		{
			if (nodeStyle == null) return;
			if (nodeStyle.Fill != null)
				a.Fill = ChartOptionConverter._colorFromOption(nodeStyle.Fill);
			if (nodeStyle.stroke != null)
				a.stroke = ChartOptionConverter._colorFromOption(nodeStyle.stroke);
		}
		void ApplyOpacityAndStrokeStyle(IStyle2 a, IMarkerStyle nodeStyle)
		{
			if (nodeStyle == null) return;
			if (nodeStyle.fillOpacity.HasValue)
				a.fillOpacity = nodeStyle.fillOpacity;
			if (nodeStyle.strokeOpacity.HasValue)
				a.strokeOpacity = nodeStyle.strokeOpacity;
			// Only the top side of the stroke width option is used.
			if (nodeStyle.strokeWidth != null)
				a.strokeWidth = nodeStyle.strokeWidth.top;
			if (nodeStyle.strokeDasharray != null)
				a.strokeDasharray = nodeStyle.strokeDasharray;
		}
		/// <summary>
		/// Source and Target modes copy fill and stroke from that node's internal style.
		/// ApplyPointStyleOptions never calls this in Value mode, and any other mode changes
		/// nothing.
		/// </summary>
		virtual protected void ApplyGradientStyles(IStyle2 a, ISankeyFlowView b, SankeyColorMode c, IMarkerStyle d)
		{
			if (c == SankeyColorMode.Source)
			{
				ApplyFillAndStroke(a, b._getSourceNodeView()._internalStyle());
			}
			else if (c == SankeyColorMode.Target)
			{
				ApplyFillAndStroke(a, b._getTargetNodeView()._internalStyle());
			}
			else if (c == SankeyColorMode.Gradient)
			{
				ISankeyNodeView sourceNode = b._getSourceNodeView();
				ISankeyNodeView targetNode = b._getTargetNodeView();
				IMarkerStyle sourceStyle = sourceNode._internalStyle();
				IMarkerStyle targetStyle = targetNode._internalStyle();
				IColor sourceFill = null;
				IColor targetFill = null;
				IColor sourceStroke = null;
				IColor targetStroke = null;
				if (sourceStyle != null)
				{
					sourceFill = (sourceStyle.Fill == null ? null : ChartOptionConverter._colorFromOption(sourceStyle.Fill));
					sourceStroke = (sourceStyle.stroke == null ? null : ChartOptionConverter._colorFromOption(sourceStyle.stroke));
				}
				if (targetStyle != null)
				{
					targetFill = (targetStyle.Fill == null ? null : ChartOptionConverter._colorFromOption(targetStyle.Fill));
					targetStroke = (targetStyle.stroke == null ? null : ChartOptionConverter._colorFromOption(targetStyle.stroke));
				}
				// A blended fill is built only when at least one endpoint node sets a fill. The
				// missing side falls back to the node-level style d, then to its node's palette
				// color. For example, a red source fill with no target fill and no node-level fill
				// blends red toward the target's palette color.
				if (sourceFill != null || targetFill != null)
				{
					sourceFill = ResolveStyleColor(sourceFill, d, sourceNode._paletteColor, ChartDataLoader.GetIntValue(1) != 0);
					targetFill = ResolveStyleColor(targetFill, d, targetNode._paletteColor, ChartDataLoader.GetIntValue(1) != 0);
					// The blend goes to the point color builder only when it implements
					// IFlowColorBuilder; otherwise the fill stays unchanged.
					if (_pointColorBuilder is IFlowColorBuilder fill)
					{
						a.Fill = fill._createFlowGradientColor(sourceFill, targetFill);
					}
				}
				// Strokes follow the same rule as fills, resolved from stroke options instead of
				// fill options.
				if (sourceStroke != null || targetStroke != null)
				{
					sourceStroke = ResolveStyleColor(sourceStroke, d, sourceNode._paletteColor, ChartDataLoader.GetIntValue(0) != 0);
					targetStroke = ResolveStyleColor(targetStroke, d, targetNode._paletteColor, ChartDataLoader.GetIntValue(0) != 0);
					if (_pointColorBuilder is IFlowColorBuilder stroke)
					{
						a.stroke = stroke._createFlowGradientColor(sourceStroke, targetStroke);
					}
				}
			}
		}
		/// <summary>
		/// Resolves a color by precedence: an explicit val first, then the fill or stroke of
		/// eveStyle (fill when isFill is true, stroke when it is false), then defVal, which may
		/// itself be null.
		/// </summary>
		private IColor ResolveStyleColor(IColor val, IMarkerStyle eveStyle, IColor defVal, bool isFill)
		{
			if (val != null) return val;
			if (eveStyle != null)
			{
				if (isFill)
				{
					if (eveStyle.Fill != null) return ChartOptionConverter._colorFromOption(eveStyle.Fill);
				}
				if (!isFill)
				{
					if (eveStyle.stroke != null) return ChartOptionConverter._colorFromOption(eveStyle.stroke);
				}
			}
			return defVal;
		}
	}
}
