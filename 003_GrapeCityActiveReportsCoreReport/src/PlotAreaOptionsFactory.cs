/*
 * Turns a chart model into rendering options for the plot area, for each plot's settings, and for
 * single data points. GetPlotAreaOptions builds the axes first. It then writes category label
 * templates onto the X axis options it just built, and appends color, size and shape legends in
 * three blocks. GetPlotConfigOptions maps one plot's definition config onto a PlotOption,
 * overriding clipping and offset for some plot types and appending a bar line overlay when
 * enabled. SeriesDataPoint is a loose holder for one point's values and can store nulls as zero.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using DataVisualization.Options;
    using Enterprise.Data.Expressions;
    using RenderComponent;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class PlotAreaOptionsFactory
    {
        /// <summary>
        /// Always returns a list holding exactly one ChartOptions, which carries the plot area
        /// style, axes, label templates and every legend.
        /// </summary>
        public static List<PlotAreaOption> GetPlotAreaOptions(IChart chart)
        {
            // Only the stroke fields of the plot area's line style are copied to the outer style;
            // the background color goes to the inner plot area as its fill.
            BackgroundStyle lineStyle = StyleConverter.GetLineStyle(chart.PlotArea.Style);
            ChartOptions chartOptions;
            IEnumerable<Tuple<string, List<string>>> plotLabels;
            List<IAxis2> xAxes;
            List<LegendOption3> colorLegends, sizeLegends, shapeLegends;
            // Axes are sorted by the numeric value of their type before being built, so the output
            // order does not depend on the order in which they were declared.
            chartOptions = new ChartOptions {
                plotAreaStyle = new StyleOption
                {
                    stroke = lineStyle.stroke,
                    strokeWidth = lineStyle.strokeWidth,
                    strokeDasharray = lineStyle.strokeDasharray
                },
                innerPlotAreaStyle = new StyleOption {
                    fill = ChartUtility.CreateColorOption(chart.PlotArea.Style.BackgroundColor)
                },
                padding = StyleConverter.GetPaddings(chart.PlotArea.Style),
                Axes = AxisOptionBuilder.GetChartAxisOptions(chart.PlotArea.Axes.OrderBy(axis => (int)axis.Type))
            };
            // Keeps only plots with at least one labeled category grouping and pairs each plot's
            // definition name with one name per grouping, in grouping order. The query is lazy and
            // runs only inside the loop below.
            plotLabels = chart.Plots.Where(plot => plot.Definition.CategoryGroupings.Any() && plot.Definition.CategoryGroupings.Any(grouping => !grouping.Label.IsNullOrEmpty()))
                .Select(plot => plot.Definition).Select(
                definition => new Tuple<string, List<string>>(definition.Name, definition.CategoryGroupings.Select(GetCategoryGroupingName).ToList()));
            // The X axes are taken from the built options, not from the chart model. Because the
            // ?? on the next lines requires a reference type, setting labelTemplate here changes
            // the objects held in chartOptions.Axes.
            xAxes = chartOptions.Axes.Where(axis => axis.type == AxisType.X).ToList();
            // With no X axis, labeled category groupings produce no templates at all.
            if (xAxes.Any())
            {
                foreach (Tuple<string, List<string>> item in plotLabels)
                {
                    // Uses the X axis whose plots list names this plot, and otherwise the first X
                    // axis. When several plots resolve to the same axis, the last one processed
                    // sets its template.
                    var legendAxis = xAxes.Where(value => value.plots.Contains(item.Item1)).FirstOrDefault() ?? xAxes.First();
                    List<string> groupingNames = item.Item2;
                    string name = null;
                    List<string> legendGroupBy = new List<string>();
                    // Wraps each grouping name as a value placeholder; for example, a name
                    // "Region" becomes "{Region.value}".
                    foreach (string x in groupingNames)
                    {
                        name = "{" + x + ".value}";
                        legendGroupBy.Add(name);
                    }
                    // Replaces whatever template the axis builder produced rather than adding to
                    // it.
                    legendAxis.labelTemplate = legendGroupBy;
                }
            }
            // Builds one color legend per plot, in plot order.
            colorLegends = new List<LegendOption3>(chart.Plots.Select(a =>
            {
                LegendOption3 legend = LegendOptionBuilder.GetLegendOption(a.ColorLegend);
                bool isSupported = a.Definition.SupportedLegends.Contains(Definition.LegendType.Color);
                // A legend type that the plot does not support is still emitted but hidden by
                // setting its position to None, so the legend count stays one per plot.
                legend.position = isSupported ? legend.position : LegendPosition.None;
                // Merge entries are set only when the chart has several plots; with a single plot,
                // merge is left as the builder returned it.
                if (chart.Plots.Count > 1)
                {
                    legend.merge = new List<SeriesItem> { new LegendOption2 { plotName = a.Name, type = LegendType.Color } };
                    if (a.Definition.SupportedLegends.Contains(Definition.LegendType.Shape))
                    {
                        // The shape entry joins the color legend when both series are Custom on
                        // the same Field, both are DataValues, or both are SeriesGroups. For
                        // example, Custom on fields A and B does not merge, and DataValues against
                        // SeriesGroups does not merge either.
                        if ((a.Definition.ShapeSeries.Mode == Definition.LegendMode.Custom && a.Definition.ColorSeries.Mode == Definition.LegendMode.Custom && a.Definition.ShapeSeries.Field == a.Definition.ColorSeries.Field) ||
                            (a.Definition.ShapeSeries.Mode == Definition.LegendMode.DataValues && a.Definition.ColorSeries.Mode == Definition.LegendMode.DataValues) ||
                            (a.Definition.ShapeSeries.Mode == Definition.LegendMode.SeriesGroups && a.Definition.ColorSeries.Mode == Definition.LegendMode.SeriesGroups))
                        {
                            legend.merge.Add(new LegendOption2 { plotName = a.Name, type = LegendType.Shape });
                        }
                    }
                }
                return legend;
            }));
            // Size legends only ever merge with their own plot's size entry, never with color or
            // shape.
            sizeLegends = new List<LegendOption3>(chart.Plots.Select(a =>
            {
                LegendOption3 legend = LegendOptionBuilder.GetLegendOption(a.SizeLegend);
                bool isSupported = a.Definition.SupportedLegends.Contains(Definition.LegendType.Size);
                legend.position = isSupported ? legend.position : LegendPosition.None;
                if (chart.Plots.Count > 1)
                {
                    legend.merge = new List<SeriesItem> { new LegendOption2 { plotName = a.Name, type = LegendType.Size } };
                }
                return legend;
            }));
            // Mirrors the color block with the roles swapped, so a qualifying plot gets a merged
            // entry in both its color and its shape legend.
            shapeLegends = new List<LegendOption3>(chart.Plots.Select(a =>
            {
                LegendOption3 legend = LegendOptionBuilder.GetLegendOption(a.ShapeLegend);
                bool isSupported = a.Definition.SupportedLegends.Contains(Definition.LegendType.Shape);
                legend.position = isSupported ? legend.position : LegendPosition.None;
                if (chart.Plots.Count > 1)
                {
                    legend.merge = new List<SeriesItem> { new LegendOption2 { plotName = a.Name, type = LegendType.Shape } };
                    if (a.Definition.SupportedLegends.Contains(Definition.LegendType.Color))
                    {
                        if ((a.Definition.ShapeSeries.Mode == Definition.LegendMode.Custom && a.Definition.ColorSeries.Mode == Definition.LegendMode.Custom && a.Definition.ShapeSeries.Field == a.Definition.ColorSeries.Field) ||
                            (a.Definition.ShapeSeries.Mode == Definition.LegendMode.DataValues && a.Definition.ColorSeries.Mode == Definition.LegendMode.DataValues) ||
                            (a.Definition.ShapeSeries.Mode == Definition.LegendMode.SeriesGroups && a.Definition.ColorSeries.Mode == Definition.LegendMode.SeriesGroups))
                        {
                            legend.merge.Add(new LegendOption2 { plotName = a.Name, type = LegendType.Color });
                        }
                    }
                }
                return legend;
            }));
            // Legends are ordered with all color legends first, then size, then shape. With n
            // plots, the list gains 3n entries and the shape legend of plot i sits at index 2n +
            // i.
            chartOptions.legends.AddRange(colorLegends);
            chartOptions.legends.AddRange(sizeLegends);
            chartOptions.legends.AddRange(shapeLegends);
            return new List<PlotAreaOption> { chartOptions };
        }

        /// <summary>
        /// A labeled grouping is named from its label, and an unlabeled one from the display text
        /// of its first group expression. Enumerable.First throws if that expression list is empty.
        /// </summary>
        private static string GetCategoryGroupingName(Definition.CategoryGrouping grouping)
        {
            if (!grouping.Label.IsNullOrEmpty())
            {
                // The name is built from the label's hash code as a string, not from the label
                // text.
                return ChartUtility.GetCategoryLabelName(grouping.Label.GetHashCode().ToString());
            }
            return ChartUtility.GetCategoryFieldName(DvOptionBuilder.GetDisplayText(grouping.Grouping.GroupExpressions.First(), true));
        }
    }

    internal static class PlotConfigOptionsFactory
    {
        public static PlotOption GetPlotConfigOptions(IPlot plot)
        {
            PlotOption options;
            // Polar, radar and pie plots force ClippingMode.None, and other plots parse the config
            // value by its enum name, so the names must match across the two enums. Offset is a
            // percentage and is forced to 0 for gauge, funnel and pyramid plots. The start angle
            // is shifted by -90, so a configured 0 becomes -90 and 90 becomes 0.
            options = new PlotOption
            {
                clippingMode = plot.Type == Definition.PlotType.PolarBar || plot.Type == Definition.PlotType.PolarColumn || plot.Type == Definition.PlotType.RadarArea || plot.Type == Definition.PlotType.RadarLine || plot.Type == Definition.PlotType.RadarScatter
                            || plot.Type == Definition.PlotType.RadarBubble || plot.Type == Definition.PlotType.Pie ? ClippingMode.None : ChartUtility.ParseEnum<ClippingMode>(plot.Definition.Config.ClippingMode.ToString()),
                offset = new List<Dimension> { new LengthValue
            {
                type = ValueOptionType.Percentage,
                value = plot.Type == Definition.PlotType.Gauge || plot.Type == Definition.PlotType.Funnel || plot.Type == Definition.PlotType.Pyramid ? 0.0 : plot.Definition.Config.Offset
            } },
                axisMode = ChartUtility.ParseEnum<AxisMode>(plot.Definition.Config.AxisMode.ToString()),
                innerRadius = plot.Definition.Config.InnerRadius,
                lineAspect = ChartUtility.ParseEnum<LineAspect>(plot.Definition.Config.LineAspect.ToString()),
                showNulls = ChartUtility.ParseEnum<ShowNulls>(plot.Definition.Config.ShowNulls.ToString()),
                startAngle = plot.Definition.Config.StartAngle - 90,
                swapAxes = plot.Definition.Config.SwapAxes,
                sweep = plot.Definition.Config.Sweep,
                bar = BarOptionBuilder.GetPlotBarOption(plot)
            };
            // The first text option is reset to an empty template and zero angle. It takes only
            // its overlapping-label mode from the plot config and gets a blank connecting line
            // style.
            options.text[0].template = string.Empty;
            options.text[0].angle = 0;
            options.text[0].overlappingLabels = ChartUtility.ParseEnum<OverlappingLabels>(plot.Config.OverlappingLabels.ToString());
            options.text[0].connectingLineStyle = new StyleOption();
            // Overlays are replaced by the builder's result first, so the bar line below is always
            // appended after the configured overlays.
            options.overlays = OverlayOptionBuilder.GetOverlayOptions(plot.Config);
            options.symbols = plot.Definition.SupportsPointMarkers;
            if (plot.Definition.Config.BarLines)
            {
                var barLineStyle = new StyleOption();
                barLineStyle.strokeWidth = StyleConverter.GetStrokeWidth(plot.Config.BarLineStyle);
                // An empty default border color leaves the stroke null rather than creating a
                // color option.
                barLineStyle.stroke = string.IsNullOrEmpty(plot.Config.BarLineStyle.DefaultBorderColor) ? null : ChartUtility.CreateColorOption(plot.Config.BarLineStyle.DefaultBorderColor);
                barLineStyle.strokeDasharray = StyleConverter.GetDashArray(plot.Config.BarLineStyle);
                var barLineOverlay = new StyledElement();
                barLineOverlay.style = barLineStyle;
                // The type string "BarLine" is how this overlay is marked.
                barLineOverlay.Type = "BarLine";
                options.overlays.Add(barLineOverlay);
            }
            return options;
        }

        private static LinePosition ConvertBarLinePosition(LinePosition position)
            => position == LinePosition.Center ? LinePosition.Center : LinePosition.Auto;

        private static TextPosition? ConvertBarTextPosition(TextPosition position)
        {
            switch (position)
            {
                case TextPosition.Auto:
                    return TextPosition.Auto;
                case TextPosition.Center:
                    return TextPosition.Center;
                case TextPosition.Inside:
                    return TextPosition.Inside;
                case TextPosition.Outside:
                    return TextPosition.Outside;
                default:
                    return TextPosition.Smart;
            }
        }
    }

    /// <summary>
    /// Holds one data point's fields as untyped objects. Only Value applies the null-to-zero rule;
    /// every other field stores exactly what is assigned.
    /// </summary>
    internal class SeriesDataPoint
    {
        private readonly bool zeroForNull;
        private object currentValue;
        public object Category;
        public object SeriesGroup;
        public object ValueDefinition;
        public object High;
        public object Low;
        public object Open;
        public object Close;
        public object Lower;
        public object LowerName;
        public object UpperName;
        public object Upper;
        public object X;
        public object Y;

        /// <summary>
        /// The parameterless constructor leaves zeroForNull false, so Value keeps nulls.
        /// </summary>
        public SeriesDataPoint()
        {
        }

        public SeriesDataPoint(bool flag)
        {
            zeroForNull = flag;
        }

        public object Value
        {
            get
            {
                return currentValue;
            }

            set
            {
                // With zeroForNull set, assigning null stores a boxed int 0, not a double; any
                // non-null value is stored unchanged.
                currentValue = zeroForNull ? (value ?? 0) : value;
            }
        }
    }
}
