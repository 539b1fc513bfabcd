/*
 * Works out the color of each Sankey flow from the plot's flow color mode and turns pairs of node
 * colors into blended gradients. ResolveLegendColor stores the result on the flow view, and
 * ComputeFlowColor picks the strategy. The choices are a value-mapped color that falls back to a
 * color iterator, the source or target node's palette color, or a gradient built by
 * _createFlowGradientColor from both nodes' palette colors. The private helpers turn two color
 * strings into two-stop linear or radial gradients.
 */
using System;
using System.Collections.Generic;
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
	/// <summary>
	/// Exposes _createFlowGradientColor through IFlowColorBuilder, so code that holds the builder
	/// as that interface can blend two colors.
	/// </summary>
	internal class SankeyFlowColorBuilder : LegendColorMapperBase<ISankeyFlowView>, IFlowColorBuilder, IPointColorBuilder
	{
		/// <summary>
		/// Throws ChartTypeException for any point view that is not a Sankey flow, instead of
		/// returning null.
		/// </summary>
		override protected ISankeyFlowView CastToSeriesView(IChartPointView a) => a as ISankeyFlowView ?? throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6));
		/// <summary>
		/// Stores the computed color on the flow view so later calls reuse it; a null result leaves
		/// _color unset, so it is recomputed on every call.
		/// </summary>
		override protected IColor ResolveLegendColor(ISankeyFlowView a) => a._color ?? (a._color = ComputeFlowColor(a));
		private IColor ComputeFlowColor(ISankeyFlowView a)
		{
			IColor flowColor = null;
			// The mode comes from the plot-wide flow options, so every flow in one plot uses the
			// same strategy; a mode that matches none of the branches below leaves the color null.
			var colorMode = a._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().flow.colorMode;
			if (colorMode == SankeyColorMode.Value)
			{
				// A value-mapped color wins; when GetValueColor yields null, the flow takes the
				// next color from the iterator chosen by GetFlowColorIterator.
				flowColor = GetValueColor(a) ?? GetFlowColorIterator(a._getSankeyPlotView()).Next(ChartDataLoader.GetIntValue(1) != 0);
			}
			else if (colorMode == SankeyColorMode.Source)
			{
				flowColor = a._getSourceNodeView()._paletteColor;
			}
			else if (colorMode == SankeyColorMode.Target)
			{
				// Target mode goes through GetNodePaletteColor, which returns null when the target
				// node view is null.
				flowColor = GetNodePaletteColor(a._getTargetNodeView());
			}
			else if (colorMode == SankeyColorMode.Gradient)
			{
				// Gradient mode blends the source and target palette colors; GetLinkGradientColor
				// decides when this gives null.
				flowColor = GetLinkGradientColor(a._getSourceNodeView(), a._getTargetNodeView());
			}
			return flowColor;
		}
		/// <summary>
		/// A flow-specific iterator on the plot definition takes precedence; otherwise the plot
		/// area's iterator is used.
		/// </summary>
		private IColorIterator GetFlowColorIterator(ISankeyPlotView a) => a._getSankeyPlotDefinition()._flowColorIterator() ?? a._getLayoutView()._getPlotAreaView()._colorIterator;
		private IColor GetValueColor(ISankeyFlowView a)
		{
			var plotView = a._getSankeyPlotView();
			var provider = plotView._getSankeyPlotDefinition()._flowValueColorProvider;
			var valueEncodings = plotView._getSankeyPlotDefinition()._encodingsDefinition._valueEncodingDefinitions;
			// Returns null when the definition has no value encodings at the index from
			// ChartDataLoader.GetIntValue(0), so the caller falls back to an iterator color; that
			// encoding's data field decides how the weight is read.
			if (valueEncodings.Count > ChartDataLoader.GetIntValue(0))
			{
				var dataField = (valueEncodings[ChartDataLoader.GetIntValue(0)] as IAggregatedValueEncoding)._getDataFieldDefinition()._dataField;
				double? val = a._weight;
				var value = DataValueConverter.FromObject(val);
				// For date fields the numeric weight is wrapped as a ScriptDate with a null time
				// zone, so the provider maps it as a date; a null weight keeps the
				// DataValueConverter result.
				if (dataField is IDateFieldDefinition && val.HasValue) value = new ScriptDate(val, default(TimeZoneInfo));
				return provider._colorWithValue(value);
			}
			return null;
		}
		virtual protected IColor GetNodePaletteColor(ISankeyNodeView a) => a?._paletteColor;
		/// <summary>
		/// Returns null when the target node is missing or either node lacks a palette color;
		/// otherwise it returns the blend from _createFlowGradientColor.
		/// </summary>
		virtual protected IColor GetLinkGradientColor(ISankeyNodeView a, ISankeyNodeView b)
		{
			if (b != null)
			{
				IColor sourceColor = a._paletteColor;
				IColor targetColor = b._paletteColor;
				if (sourceColor != null && targetColor != null)
				{
					return _createFlowGradientColor(sourceColor, targetColor);
				}
			}
			return null;
		}
		/// <summary>
		/// Combines source color a and target color b by type. A pattern on either side returns a
		/// unchanged. Solid with solid or linear gives a linear gradient, and solid with radial
		/// gives a radial one. Linear with linear or solid gives linear, and radial with radial or
		/// solid gives radial. Linear against radial, or any other pair, returns a. Gradients are
		/// joined through a stop counted back from the end of a's stops and the stop at a fixed
		/// index of b's. For example, solid red to solid blue gives a two-stop linear gradient from
		/// red to blue.
		/// </summary>
		public IColor _createFlowGradientColor(IColor a, IColor b)
		{
			if (a is IPatternColor || b is IPatternColor) return a;
			if (a is ISolidColor)
			{
				if (b is ISolidColor) return CreateLinearGradient(((ISolidColor)a).color, ((ISolidColor)b).color);
				else if (b is ILinearGradient) return CreateLinearGradient(((ISolidColor)a).color, ((ILinearGradient)b).colorStops[ChartDataLoader.GetIntValue(0)].color);
				else if (b is IRadialGradient) return CreateRadialGradient(((ISolidColor)a).color, ((IRadialGradient)b).colorStops[ChartDataLoader.GetIntValue(0)].color);
			}
			if (a is ILinearGradient)
			{
				if (b is IRadialGradient) return a;
				else if (b is ILinearGradient) return CreateLinearGradient(((ILinearGradient)a).colorStops[((ILinearGradient)a).colorStops.Count - ChartDataLoader.GetIntValue(1)].color, ((ILinearGradient)b).colorStops[ChartDataLoader.GetIntValue(0)].color);
				else if (b is ISolidColor) return CreateLinearGradient(((ILinearGradient)a).colorStops[((ILinearGradient)a).colorStops.Count - ChartDataLoader.GetIntValue(1)].color, ((ISolidColor)b).color);
			}
			else if (a is IRadialGradient)
			{
				if (b is ILinearGradient) return a;
				else if (b is IRadialGradient) return CreateRadialGradient(((IRadialGradient)a).colorStops[((IRadialGradient)a).colorStops.Count - ChartDataLoader.GetIntValue(1)].color, ((IRadialGradient)b).colorStops[ChartDataLoader.GetIntValue(0)].color);
				else if (b is ISolidColor) return CreateRadialGradient(((IRadialGradient)a).colorStops[((IRadialGradient)a).colorStops.Count - ChartDataLoader.GetIntValue(1)].color, ((ISolidColor)b).color);
			}
			return a;
		}
		/// <summary>
		/// Builds a two-stop gradient from color string a to color string b, with stop offsets and
		/// angle taken from ChartDataLoader.
		/// </summary>
		private ILinearGradient CreateLinearGradient(string a, string b)
		{
			var gradientStops = new List<IColorStop>() { new ColorStop(a, ChartDataLoader.GetDoubleValue(0)), new ColorStop(b, ChartDataLoader.GetDoubleValue(1)) };
			return LinearGradient._fromDegree(ChartDataLoader.GetDoubleValue(18), gradientStops);
		}
		private IRadialGradient CreateRadialGradient(string a, string b)
		{
			var gradientStops = new List<IColorStop>() { new ColorStop(a, ChartDataLoader.GetDoubleValue(0)), new ColorStop(b, ChartDataLoader.GetDoubleValue(1)) };
			// The start and end circles share one center and one radius, all taken from
			// ChartDataLoader.GetDoubleValue(29).
			IPoint pos = new Point2D(ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29));
			double radius = ChartDataLoader.GetDoubleValue(29);
			return new RadialGradient(pos, radius, pos, radius, gradientStops);
		}
	}
}
