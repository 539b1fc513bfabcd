/*
 * Colours a cartesian series with a linear gradient whose bands follow value ranges on its y axis.
 * PlotColorPolicyPlugin builds a GradientColorPolicy only for value-axis-mode cartesian plots that
 * have a convertible out-of-range colour. _buildColor reads the axis minimum and maximum and maps
 * each range's end value onto the 0..1 span between them. _buildColorStops then emits paired
 * stops, so each range becomes a hard-edged band. The out-of-range colour fills the start and
 * whatever lies past the last range. The gradient runs vertically, or horizontally when the axes
 * are swapped.
 */
using GrapeCity.DataVisualization.Chart;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart.Cartesian.Models;
using GrapeCity.DataVisualization.Chart.Cartesian.Views;
using GrapeCity.DataVisualization.Chart.Palette;
using GrapeCity.DataVisualization.Chart.Plugin;
using GrapeCity.DataVisualization.Chart.CoreVisualization.Rendering.Views;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Components.Palette;
using GrapeCity.DataVisualization.Chart.Labels.Models;
using GrapeCity.DataVisualization.Chart.Labels.Views;
using GrapeCity.DataVisualization.Chart.Primitives;
using GrapeCity.DataVisualization.Chart.Cartesian.Layout.Primitives;
using GrapeCity.DataVisualization.Chart.Common.Views.HtmlDependentViews;
using GrapeCity.DataVisualization.Chart.Common.Model;
using GrapeCity.DataVisualization.Chart.Components.Style;
using GrapeCity.DataVisualization.Chart.Labels;
using GrapeCity.DataVisualization.Infrastructure.Code;
using GrapeCity.DataVisualization.Chart.CoreVisualization;
using GrapeCity.DataVisualization.Chart.Cartesian.Options;
using GradientUnits = GrapeCity.DataVisualization.Options.GradientUnits;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class GradientColorPolicy : IPlotColorBuilder
    {
        /// <summary>
        /// Ranges are read in list order, and each one covers the span from the previous range's
        /// end up to its own to value, so they are expected to be ascending.
        /// </summary>
        private List<IColorGradientStep> _ranges;
        /// <summary>
        /// This holds null when the out-of-range option is neither a gradient nor a solid colour,
        /// and _buildColor then returns null.
        /// </summary>
        private ISolidColor _defaultColor;

        public GradientColorPolicy(List<IColorGradientStep> ranges, IColor outOfRange)
        {
            _ranges = ranges;
            _defaultColor = GetColorFromOption(outOfRange);
        }

        /// <summary>
        /// A gradient is reduced to the colour of its first stop, and any other non-solid colour
        /// gives null.
        /// </summary>
        private ISolidColor GetColorFromOption(IColor option)
        {
            if (option is ILinearGradient gradient)
                return new ChartColor(gradient.colorStops.Get(0).color);
            else
                return option as ISolidColor;
        }

        /// <summary>
        /// Returns null for views that are not series views, for range-encoded y values, for
        /// missing axis bounds, and when there are no ranges or no default colour.
        /// </summary>
        public IColor _buildColor(IView point)
        {
            if (_ranges.Count == 0 || _defaultColor == null)
                return null;

            if (point is ICartesianSeriesView cartesianSeriesView)
            {
                if (cartesianSeriesView._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition() is IRangeValueEncoding)
                    return null;

                var plotView = cartesianSeriesView._getPlotView() as ICartesianPlotView;

                IAxisScaleModel scaleModel;
                double? min = null, max = null;

                scaleModel = cartesianSeriesView._getCartesianGroupView()._yAxisView()._scaleModel;
                min = scaleModel._value(scaleModel._minimum);
                max = scaleModel._value(scaleModel._maximum);

                if (!max.HasValue)
                    return null;

                if (!min.HasValue)
                    return null;

                // A zero-width axis would make max - min a division by zero, so one plain band of
                // the default colour is used instead. For example, min = max = 5 gives a gradient
                // from 4.5 to 5.5.
                if (min == max)
                {
                    var stops = new List<IColorStop>() {
        new ColorStop(_defaultColor.color, 0.0),
        new ColorStop(_defaultColor.color, 1.0)
      };

                    // Without swapped axes the gradient runs along y, so its x coordinates are 0.
                    // With swapped axes it runs along x.
                    if (!plotView._isSwapedAxes())
                        return new LinearGradient(GradientUnits.objectBoundingBox, 0, min.Value - 0.5, 0, max.Value + 0.5, stops);
                    else
                        return new LinearGradient(GradientUnits.objectBoundingBox, min.Value - 0.5, 0, max.Value + 0.5, 0, stops);
                }
                else
                {

                    var stops = _buildColorStops(scaleModel, min.Value, max.Value, _ranges);
                    if (!plotView._isSwapedAxes())
                        return new LinearGradient(GradientUnits.objectBoundingBox, 0, min.Value, 0, max.Value, stops);
                    else
                        return new LinearGradient(GradientUnits.objectBoundingBox, min.Value, 0, max.Value, 0, stops);
                }
            }
            
            return null;
        }

        public List<IColorStop> _buildColorStops(IAxisScaleModel scaleModel, double min, double max, List<IColorGradientStep> ranges)
        {
            List<IColorStop> colorStops = new List<IColorStop>() { new ColorStop(_defaultColor.color, 0.0) };

            var lastValue = min;

            foreach (var range in ranges)
            {
                var endValue = scaleModel._value(range.to);
                // A range whose end cannot be converted is skipped without moving lastValue.
                if (!endValue.HasValue)
                    continue;
                var start = (lastValue - min) / (max - min);
                double end = (endValue.Value - min) / (max - min);
                // lastValue keeps the unclamped end value, so once a range reaches past max, the
                // next start exceeds 1 and the loop stops.
                if (start > 1.0)
                    break;
                if (end > 1.0)
                    end = 1.0;
                // A range that ends at or below the previous end, or below min, adds no stops and
                // leaves lastValue unchanged.
                if (end > start)
                {
                    var _color = GetRangeColor(range.color);
                    colorStops.Push(_buildStops(_color, start, end).ToArray());
                    lastValue = endValue.Value;
                }
            }

            // This is the trailing out-of-range band. If the ranges already reached max, it
            // collapses to zero width at position 1.
            colorStops.Push(_buildStops(_defaultColor, Math.Min((lastValue - min) / (max - min), 1.0), 1.0).ToArray());
            return colorStops;
        }

        /// <summary>
        /// A null option, or a colour that is neither solid nor a linear gradient, falls back to
        /// the out-of-range colour.
        /// </summary>
        private IColor GetRangeColor(IColorOption option)
        {
            IColor color;
            if (option == null)
                color = _defaultColor;
            else
                color = ChartOptionConverter._colorFromOption(option);

            if (!(color is ISolidColor) && !(color is ILinearGradient))
                color = _defaultColor;
            return color;
        }

        /// <summary>
        /// A solid colour, or a gradient with one stop, becomes two stops at start and end. A
        /// multi-stop gradient has each position rescaled into start..end, so stops at 0, 0.5 and 1
        /// placed into 0.3..0.7 land at 0.3, 0.5 and 0.7. Any other colour type gives an empty
        /// list.
        /// </summary>
        private List<IColorStop> _buildStops(IColor colorValue, double start, double end)
        {
            List<IColorStop> stops = new List<IColorStop>();
            if (colorValue is ISolidColor solid)
            {
                stops.Push(new ColorStop(solid.color, start));
                stops.Push(new ColorStop(solid.color, end));
            }
            else if (colorValue is ILinearGradient gradient)
            {
                if (gradient.colorStops.Count == 1)
                {
                    var color = gradient.colorStops.Get(0).color;
                    stops.Push(new ColorStop(color, start));
                    stops.Push(new ColorStop(color, end));
                }
                else
                {
                    foreach (var s in gradient.colorStops)
                    {
                        stops.Push(new ColorStop(s.color, (s.Stop * (end - start)) + start));
                    }
                }
            }
            return stops;
        }
    }

    class PlotColorPolicyPlugin : IPlotColorPolicyProvider, IInterfaceQuery, IPlugin
    {
        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public static readonly PlotColorPolicyPlugin defaultPlugin = new PlotColorPolicyPlugin();

        public PlotColorPolicyPlugin()
        {
            Name = "rangeBased";
            Type = TextResources.DecodeText("", 59827);
            priority = 0;
        }

        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 60607) || type == InterfaceNames.IPlotColorPolicyPlugin)
                return this;
            return null;
        }

        /// <summary>
        /// Only cartesian plots in value axis mode qualify. Arguments that are already a
        /// ColorPolicyOption are used as they are. Other arguments are wrapped in ColorRangeOptions
        /// with their strict-mode flag, which is null when they do not provide one. Without a
        /// convertible out-of-range colour, no policy is built.
        /// </summary>
        public IPlotColorBuilder _buildPlotColorPolicy(IPlotViewBase plotView, IPluginConfig clientOption)
        {
            if (plotView is ICartesianPlotView cartesianPlotView)
            {
                if (cartesianPlotView._getCartesianPlotDefinition()._getAxisMode() == GrapeCity.DataVisualization.Options.AxisMode.Value)
                {
                    var args = clientOption?.arguments;
                    bool? strictMode = (args is IStrictModeOption argForStrict) ? argForStrict._strictMode : null;
                    ColorPolicyOption option = (args is ColorPolicyOption) ? args as ColorPolicyOption : new ColorRangeOptions(args?.option(), strictMode);

                    if (option.outOfRangeColor != null)
                    {
                        var color = ChartOptionConverter._colorFromOption(option.outOfRangeColor);
                        if (color != null)
                        {
                            return new GradientColorPolicy(option.ranges, color);
                        }
                    }
                }
            }
            return null;
        }
    }
}
