/*
 * Builds the runtime view of a chart report item over the rows of its data set. The constructor
 * collects those rows into one region scope. It then creates a PlotComponent for each plot, which
 * splits the rows by category and series groupings through Instances and fills a CategorizedPoints
 * grid, one PointAction for each non-empty intersection. The nested components wrap definition
 * objects and evaluate expressions against that region or a point's own scope: Text for strings,
 * Evaluate for values, StyleOf for styles with font and border defaults. The header, footer, axes,
 * custom labels and their styles are rebuilt on each read, while points are built once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.Enterprise.Data.Expressions;
using ChartPalette = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.ChartPalette;
using HeaderFooter = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.HeaderFooter;
using Axis = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Axis;
using IAxis = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IAxis;
using IChart = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IChart;
using IDataLabel = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IDataLabel;
using IMarker = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IMarker;
using IPlot = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IPlot;
using IPlotArea = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IPlotArea;
using LegendType = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType;
using Style = GrapeCity.ActiveReports.PageReportModel.Style;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart
{
    /// <summary>
    /// The render component of a chart report item placed on a page: the chart definition over the rows of
    /// its data set. Each plot's data points are evaluated per category group and series group (the
    /// intersection of their rows), one point per value series; text and style expressions are evaluated
    /// over all the chart's rows.
    /// </summary>
    internal sealed class ChartComponent : RuntimeItem, IChart, IExpressionEvaluatorService
    {
        /// <summary>
        /// Every row of the chart's data set, gathered once. It is the default scope of Evaluate,
        /// Text and StyleOf and the root that Instances splits.
        /// </summary>
        private readonly DataRegionScope _region;

        public ChartComponent(Definition.Chart definition, DataScope scope) : base(definition, scope)
        {
            Chart = definition;
            // ToList gathers the rows into a list before any plot is built, so every grouping
            // starts from that one set.
            _region = new DataRegionScope(definition.Name, scope.GetRows(definition.DataSetName).ToList(), scope, null, null);
            // Plots must come after _region: each PlotComponent calls Instances, Text and StyleOf
            // on this chart while it is being constructed.
            Plots = new ItemList<IPlot>(definition.Plots.Select(p => (IPlot)new PlotComponent(this, p)).ToList());
            PlotArea = new PlotAreaComponent(this);
        }

        public Definition.Chart Chart { get; }

        /// <summary>
        /// Untyped evaluation in the chart-wide scope, where a null expression gives null.
        /// GetService hands this object out as the evaluator, so the typed Evaluate&lt;T&gt;
        /// extension converts these results.
        /// </summary>
        public object Evaluate(ExpressionInfo expression) => expression?.Evaluate(_region);

        /// <summary>
        /// Formats in the current culture, unlike the invariant string conversion of
        /// Evaluate&lt;T&gt;. For example, a double 1234.5 under a German culture gives "1234,5". A
        /// null expression gives null, not an empty string.
        /// </summary>
        internal string Text(ExpressionInfo expression, IExpressionScope scope = null) =>
            expression == null ? null : Convert.ToString(expression.Evaluate(scope ?? _region), CultureInfo.CurrentCulture);

        /// <summary>
        /// A style evaluated in a scope; its unset font and border are the report's defaults (Arial, 10pt, Normal, no
        /// decoration, no border), since the chart's options take every such value as given.
        /// </summary>
        internal IStyle StyleOf(Style style, IExpressionScope scope = null)
        {
            // A null style starts from a new Style; the defaults below are set on the clone.
            var copy = (style ?? new Style()).Clone();
            copy.FontFamily = copy.FontFamily ?? new ExpressionInfo("Arial");
            copy.FontSize = copy.FontSize ?? new ExpressionInfo("10pt");
            copy.FontWeight = copy.FontWeight ?? new ExpressionInfo("Normal");
            copy.FontStyle = copy.FontStyle ?? new ExpressionInfo("Normal");
            copy.TextDecoration = copy.TextDecoration ?? new ExpressionInfo("None");
            // Only BorderStyle.Default is filled here. Border width and color are left as given,
            // and a border style already set keeps its value.
            copy.BorderStyle.Default = copy.BorderStyle.Default ?? new ExpressionInfo("None");
            // The style is built over the given scope, or the chart's region when none is passed,
            // so a point's style can depend on that point's rows.
            return new RuntimeStyle(copy, scope ?? _region);
        }

        /// <summary>
        /// Requests for IExpressionEvaluatorService get this chart; every other service type is
        /// passed to RuntimeItem.
        /// </summary>
        public override object GetService(Type serviceType) => serviceType == typeof(IExpressionEvaluatorService) ? this : base.GetService(serviceType);

        public IHeaderFooter Header => new HeaderFooterComponent(this, Chart.Header);

        public IHeaderFooter Footer => new HeaderFooterComponent(this, new HeaderFooter());

        public ChartPalette Palette => Chart.Palette;

        /// <summary>
        /// Each custom palette entry is evaluated as text in the chart scope, and the array is
        /// rebuilt on every read.
        /// </summary>
        public string[] CustomPalette => Chart.CustomPalette.Select(c => Text(c)).ToArray();

        public IPlotArea PlotArea { get; }

        public IItemCollection<IPlot> Plots { get; }

        /// <summary>
        /// Starts empty, and nothing in this class adds to it.
        /// </summary>
        public IDictionary<string, IAction> Actions { get; } = new Dictionary<string, IAction>();

        public string OverflowName => Chart.OverflowName;

        /// <summary>
        /// The instances of the groupings, outermost first, as leaves of the group tree: each with its rows
        /// and its group (null without groupings: one instance of all the rows).
        /// </summary>
        private List<KeyValuePair<DataRegionScope, IGroupInfo>> Instances(IEnumerable<GroupingBase> groupings)
        {
            // Starts from one instance holding all rows with no group. A chart with no groupings
            // therefore still gets one category and one series group, and the result is never
            // empty.
            var instances = new List<KeyValuePair<DataRegionScope, IGroupInfo>> { new KeyValuePair<DataRegionScope, IGroupInfo>(_region, null) };
            // A grouping with no group expressions is skipped and adds no level.
            foreach (var grouping in groupings.Where(g => g.Grouping.GroupExpressions.Count > 0))
            {
                // Each current instance is split by the next grouping and replaced by its
                // children, parent by parent. For example, regions A and B, then products X and Y
                // under A and only X under B, give three leaves: the two of A, then the one of B.
                instances = instances.SelectMany(parent => parent.Key.Group(grouping.Grouping).Select(scope =>
                {
                    // Group values are evaluated in the child's own scope. The child's GroupInfo
                    // links to its parent's, so a leaf carries its whole path of outer groups,
                    // ending in null at the root.
                    var values = grouping.Grouping.GroupExpressions.Select(e => e.Evaluate(scope)).ToArray();
                    return new KeyValuePair<DataRegionScope, IGroupInfo>(scope, new GroupInfo(values, parent.Value));
                })).ToList();
            }
            return instances;
        }

        /// <summary>
        /// Exposes a list as a read-only IItemCollection and keeps the list it was given.
        /// </summary>
        private sealed class ItemList<T> : IItemCollection<T>
        {
            private readonly IList<T> _items;

            public ItemList(IList<T> items) => _items = items;

            public int Count => _items.Count;

            public T this[int index] => _items[index];

            public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// A List that also satisfies IPointCollection; here it serves as each legend's point
        /// collection.
        /// </summary>
        private sealed class PointList<T> : List<T>, IPointCollection<T>
        {
        }

        /// <summary>
        /// One group instance: the values of its group expressions and the instance it was split
        /// from.
        /// </summary>
        private sealed class GroupInfo : IGroupInfo
        {
            public GroupInfo(object[] values, IGroupInfo parent)
            {
                InternalGroupingValues = values;
                Parent = parent;
            }

            /// <summary>
            /// The first group value. Instances builds a GroupInfo only for groupings with at least
            /// one expression, so for those the array is not empty.
            /// </summary>
            public object InternalGroupingValue => ((object[])InternalGroupingValues).FirstOrDefault();

            /// <summary>
            /// Typed as object by the interface, but it is always the object[] given to the
            /// constructor, which the cast above relies on.
            /// </summary>
            public object InternalGroupingValues { get; }

            public IGroupInfo Parent { get; }
        }

        /// <summary>
        /// A header or footer whose title and style are evaluated in the chart scope on each read.
        /// Height stays null and vertical alignment stays at the enum default.
        /// </summary>
        private sealed class HeaderFooterComponent : IHeaderFooter
        {
            private readonly ChartComponent _chart;
            private readonly HeaderFooter _definition;

            public HeaderFooterComponent(ChartComponent chart, HeaderFooter definition)
            {
                _chart = chart;
                _definition = definition;
            }

            public string Title => _chart.Text(_definition.Title);

            public double? Height => null;

            public HAlign HAlign => _definition.HAlign;

            public VAlign VAlign => default(VAlign);

            public IStyle Style => _chart.StyleOf(_definition.Style);
        }

        private sealed class PlotAreaComponent : IPlotArea
        {
            private readonly ChartComponent _chart;

            public PlotAreaComponent(ChartComponent chart) => _chart = chart;

            /// <summary>
            /// Each read wraps every axis of the definition in a new AxisComponent and returns a
            /// new list.
            /// </summary>
            public IEnumerable<IAxis> Axes => _chart.Chart.PlotArea.Axes.Select(a => new AxisComponent(_chart, a)).ToList();

            public IStyle Style => _chart.StyleOf(_chart.Chart.PlotArea.Style);
        }

        /// <summary>
        /// One axis of the definition. Flags and enums pass through, while text and styles are
        /// evaluated in the chart scope on each read. Min, Max, Origin and the units are returned
        /// as evaluated objects with no conversion.
        /// </summary>
        private sealed class AxisComponent : IAxis
        {
            private readonly ChartComponent _chart;
            private readonly Axis _axis;

            public AxisComponent(ChartComponent chart, Axis axis)
            {
                _chart = chart;
                _axis = axis;
            }

            public bool AxisLine => _axis.AxisLine;
            public string Format => _chart.Text(_axis.Format);
            public int LabelAngle => _axis.LabelAngle;
            public IStyle LabelStyle => _chart.StyleOf(_axis.LabelStyle);
            public bool Labels => _axis.Labels;
            public IStyle LineStyle => _chart.StyleOf(_axis.LineStyle);
            /// <summary>
            /// Fixed at 10 rather than read from the definition.
            /// </summary>
            public double LogBase => 10;
            public bool MajorGrid => _axis.MajorGrid;
            public IStyle MajorGridStyle => _chart.StyleOf(_axis.MajorGridStyle);
            /// <summary>
            /// The tick size expression is evaluated as text and then parsed as a Length, so a text
            /// such as "2pt" becomes a two-point length.
            /// </summary>
            public Length MajorTickSize => Length.Parse(_chart.Text(_axis.MajorTickSize));
            public IStyle MajorTickStyle => _chart.StyleOf(_axis.MajorTickStyle);
            public TickMark MajorTicks => _axis.MajorTicks;
            public object MajorUnit => _chart.Evaluate(_axis.MajorUnit);
            public object Max => _chart.Evaluate(_axis.Max);
            public object Min => _chart.Evaluate(_axis.Min);
            public bool MinorGrid => _axis.MinorGrid;
            public IStyle MinorGridStyle => _chart.StyleOf(_axis.MinorGridStyle);
            public Length MinorTickSize => Length.Parse(_chart.Text(_axis.MinorTickSize));
            public IStyle MinorTickStyle => _chart.StyleOf(_axis.MinorTickStyle);
            public TickMark MinorTicks => _axis.MinorTicks;
            public object MinorUnit => _chart.Evaluate(_axis.MinorUnit);
            public object Origin => _chart.Evaluate(_axis.Origin);
            /// <summary>
            /// Overlapping labels, date mode, the four sizes and the label row count are fixed, not
            /// read from the definition: enum defaults, null sizes and one row.
            /// </summary>
            public AxisOverlappingLabels OverlappingLabels => default(AxisOverlappingLabels);
            public IEnumerable<string> Plots => _axis.Plots;
            public AxisPosition Position => _axis.Position;
            public bool Reversed => _axis.Reversed;
            public ValueScaleType Scale => _axis.Scale;
            public string Title => _chart.Text(_axis.Title);
            public IStyle TitleStyle => _chart.StyleOf(_axis.TitleStyle);
            public Definition.AxisType Type => _axis.Type;
            public double? Width => null;
            public double? MaxWidth => null;
            public double? Height => null;
            public double? MaxHeight => null;
            public AxisDateMode DateMode => default(AxisDateMode);
            public int LabelRowCount => 1;
        }

        /// <summary>
        /// The legend of one plot for one encoding: color, size or shape. Its styles and title are
        /// evaluated in the chart scope. It has no icon color and no range options.
        /// </summary>
        private sealed class LegendComponent : ILegendSeries
        {
            private readonly ChartComponent _chart;
            private readonly LegendSeries _legend;

            public LegendComponent(ChartComponent chart, LegendSeries legend, LegendType type)
            {
                _chart = chart;
                _legend = legend;
                Type = type;
            }

            public bool Hidden => _legend.Hidden;
            public Orientation Orientation => _legend.Orientation;
            public Position Position => _legend.Position;
            public IStyle Style => _chart.StyleOf(_legend.Style);
            public IStyle TextStyle => _chart.StyleOf(_legend.TextStyle);
            public string Title => _chart.Text(_legend.Title);
            public IStyle TitleStyle => _chart.StyleOf(_legend.TitleStyle);
            public double? MaxWidth => _legend.MaxWidth;
            public double? MaxHeight => _legend.MaxHeight;
            public string IconColor => null;
            public LegendMode Mode => _legend.Mode;
            /// <summary>
            /// Each legend gets its own empty point list, and nothing in this class fills it.
            /// </summary>
            public IPointCollection<IPlotLegendPoint> PointCollection { get; } = new PointList<IPlotLegendPoint>();
            public IItemCollection<ILegendRangeOption> RangeOptions { get; } = new ItemList<ILegendRangeOption>(new ILegendRangeOption[0]);
            public LegendType Type { get; }
        }

        /// <summary>
        /// Built once per plot by the chart constructor, which evaluates all of the plot's points
        /// at that time.
        /// </summary>
        private sealed class PlotComponent : IPlot
        {
            public PlotComponent(ChartComponent chart, Plot plot)
            {
                Definition = plot;
                Config = new PlotConfigComponent(chart, plot.Config);
                ColorLegend = new LegendComponent(chart, plot.ColorSeries, LegendType.Color);
                SizeLegend = new LegendComponent(chart, plot.SizeSeries, LegendType.Size);
                ShapeLegend = new LegendComponent(chart, plot.ShapeSeries, LegendType.Shape);

                // A series of points per series group and value series, a column per category group.
                var categories = chart.Instances(plot.CategoryGroupings);
                // Both lists hold at least one instance, since Instances always starts from the
                // whole region.
                var seriesGroups = chart.Instances(plot.SeriesGroupings);
                // There is one row for each series group and value series, and one column for each
                // category. For example, 2 series groups, 3 value series and 4 categories give a 6
                // × 4 grid.
                DataPointCollection = new CategorizedPoints(seriesGroups.Count * plot.DataSeries.Count, categories.Count);
                for (var g = 0; g < seriesGroups.Count; g++)
                {
                    for (var s = 0; s < plot.DataSeries.Count; s++)
                    {
                        for (var c = 0; c < categories.Count; c++)
                        {
                            // The point's scope is the set of rows that its category and its
                            // series group share.
                            var scope = categories[c].Key.Intersect(seriesGroups[g].Key);
                            // An empty intersection leaves its cell null. Row g·S+s keeps one
                            // series group's value series together: with S = 3, group 1 and series
                            // 2 land in row 5.
                            if (scope.Rows.Count > 0)
                                DataPointCollection[g * plot.DataSeries.Count + s, c] = CreatePoint(chart, plot.DataSeries[s], scope, seriesGroups[g].Value, categories[c].Value);
                        }
                    }
                }
            }

            public PlotType Type => Definition.Type;

            public string Name => Definition.Name;

            public Plot Definition { get; }

            public IPlotConfig Config { get; }

            public ILegendSeries ColorLegend { get; }

            public ILegendSeries SizeLegend { get; }

            public ILegendSeries ShapeLegend { get; }

            /// <summary>
            /// Read from the grid, so this count is series groups times value series, not the
            /// number of value series.
            /// </summary>
            public int SeriesCount => DataPointCollection.SeriesCount;

            public int CategoriesCount => DataPointCollection.CategoryCount;

            public CategorizedPoints DataPointCollection { get; }

            /// <summary>
            /// Evaluates a value series' values, label, marker, style, tooltip value and tooltip
            /// format in the point's own scope, so each reflects only that cell's rows. A value
            /// with a null expression gives a null entry, and opacity passes through unevaluated.
            /// </summary>
            private static PointAction CreatePoint(ChartComponent chart, DataSeries series, DataRegionScope scope, IGroupInfo seriesGroup, IGroupInfo category) => new PointAction
            {
                DataValues = series.Values.Select(v => v.Value?.Evaluate(scope)).ToArray(),
                DataSeriesDefinition = series,
                SeriesGroupInfo = seriesGroup,
                CategoryGroupInfo = category,
                DataLabel = new DataLabelComponent(chart, series.Label, scope),
                Marker = new MarkerComponent(series.Marker.Visible, chart.StyleOf(series.Marker.Style, scope)),
                Style = chart.StyleOf(series.Style, scope),
                ToolTip = new ToolTipComponent(series.ToolTip.Value?.Evaluate(scope), chart.Text(series.ToolTip.Format, scope)),
                Opacity = series.Opacity,
            };
        }

        /// <summary>
        /// The plot's settings; overlays and pointers are always empty, and bar settings are
        /// re-read on each access.
        /// </summary>
        private sealed class PlotConfigComponent : IPlotConfig
        {
            private readonly ChartComponent _chart;
            private readonly PlotConfig _config;

            public PlotConfigComponent(ChartComponent chart, PlotConfig config)
            {
                _chart = chart;
                _config = config;
            }

            public OverlappingLabels OverlappingLabels => _config.OverlappingLabels;

            /// <summary>The bar lines' style: their line style, width and color as the border of a style.</summary>
            public IStyle BarLineStyle
            {
                get
                {
                    var style = new Style();
                    // Set before StyleOf runs, so StyleOf's "None" default applies only when the
                    // configured line style is null.
                    style.BorderStyle.Default = _config.BarLineStyle.Style;
                    style.BorderWidth.Default = _config.BarLineStyle.Width;
                    style.BorderColor.Default = _config.BarLineStyle.Color;
                    return _chart.StyleOf(style);
                }
            }

            /// <summary>
            /// Any arrangement other than Stack maps to Beside.
            /// </summary>
            public SeriesArrangement SeriesArrangement => _config.SeriesArrangement == Arrangement.Stack ? SeriesArrangement.Stack : SeriesArrangement.Beside;

            public IEnumerable<IOverlay> Overlays => Enumerable.Empty<IOverlay>();

            /// <summary>
            /// Each custom label's text and style are evaluated in the chart scope, not per point;
            /// offsets pass through.
            /// </summary>
            public IEnumerable<ICustomLabel> CustomLabels => _config.CustomLabels.Select(l => new CustomLabelComponent(_chart.Text(l.Text), l.OffsetX, l.OffsetY, _chart.StyleOf(l.Style))).ToList();

            public IEnumerable<IPointer> Pointers => Enumerable.Empty<IPointer>();

            public IBarSettings Bar => new BarSettingsComponent(_config.Bar);
        }

        private sealed class BarSettingsComponent : IBarSettings
        {
            /// <summary>
            /// Copies the five nullable values once, so later changes to the definition's bar
            /// settings do not reach this instance.
            /// </summary>
            public BarSettingsComponent(BarSettings bar)
            {
                BottomWidth = bar.BottomWidth;
                NeckHeight = bar.NeckHeight;
                Overlap = bar.Overlap;
                TopWidth = bar.TopWidth;
                Width = bar.Width;
            }

            public double? BottomWidth { get; }
            public double? NeckHeight { get; }
            public double? Overlap { get; }
            public double? TopWidth { get; }
            public double? Width { get; }
        }

        /// <summary>
        /// A custom label whose text, offsets and style were evaluated when it was built.
        /// </summary>
        private sealed class CustomLabelComponent : ICustomLabel
        {
            public CustomLabelComponent(string text, Length offsetX, Length offsetY, IStyle style)
            {
                Text = text;
                OffsetX = offsetX;
                OffsetY = offsetY;
                Style = style;
            }

            public IStyle Style { get; }
            public string Text { get; }
            public Length OffsetX { get; }
            public Length OffsetY { get; }
        }

        private sealed class DataLabelComponent : IDataLabel
        {
            /// <summary>
            /// Evaluated once, in the point's scope, when CreatePoint builds the point.
            /// </summary>
            public DataLabelComponent(ChartComponent chart, DataLabel label, DataRegionScope scope)
            {
                Value = label.Value?.Evaluate(scope);
                TextPosition = label.TextPosition;
                LinePosition = label.LinePosition;
                Offset = label.Offset;
                Style = chart.StyleOf(label.Style, scope);
                // The connecting line is carried as a style's border, as in BarLineStyle, so
                // StyleOf fills "None" only when its line style is null.
                var line = new Style();
                line.BorderStyle.Default = label.ConnectingLineStyle.Style;
                line.BorderWidth.Default = label.ConnectingLineStyle.Width;
                line.BorderColor.Default = label.ConnectingLineStyle.Color;
                ConnectingLine = chart.StyleOf(line, scope);
            }

            public IStyle ConnectingLine { get; }
            public LinePosition LinePosition { get; }
            public double Offset { get; }
            public TextPosition TextPosition { get; }
            public object Value { get; }
            public IStyle Style { get; }
        }

        /// <summary>
        /// A marker's visibility and a style already evaluated in the point's scope.
        /// </summary>
        private sealed class MarkerComponent : IMarker
        {
            public MarkerComponent(bool visible, IStyle style)
            {
                Visible = visible;
                Style = style;
            }

            public bool Visible { get; }
            public IStyle Style { get; }
        }

        /// <summary>
        /// A tooltip's value and format text, which CreatePoint evaluates in the point's scope.
        /// </summary>
        private sealed class ToolTipComponent : IDataToolTip
        {
            public ToolTipComponent(object value, string format)
            {
                Value = value;
                Format = format;
            }

            public object Value { get; }
            public string Format { get; }
        }
    }
}
