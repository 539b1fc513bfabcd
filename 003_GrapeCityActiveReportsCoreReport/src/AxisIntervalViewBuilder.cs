/*
 * Supplies interval-aware axis views for Cartesian coordinate systems, plus a legend plugin that
 * groups chart points by key. AxisIntervalViewBuilder picks a vertical or horizontal label layout
 * by the definition's orientation. Both layouts create tick lines and labels that an
 * _intervalHidden flag can switch off, and they call AxisIntervalHelper with the definition's
 * intervals before base rendering. SeriesLegendBuilder picks a PointKeyLegendBuilder or a
 * DataLabelBuilder depending on what the legend implements, and PointKeyLegendBuilder makes one
 * legend item per distinct point key.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisIntervalViewBuilder : IAxisViewBuilder, IInterfaceQuery
    {
        /// <summary>
        /// Returns null for non-Cartesian views and for any orientation other than Vertical or
        /// Horizontal, so callers must handle a missing view.
        /// </summary>
        public IAxisView buildAxisView(ICoordinateSystemView view, IAxisDefinition definition)
        {
            if (view is ICartesianCoordinateSystem) switch (definition._orientation)
                {
                    case Orientation.Vertical: return new IntervalAxisLabelLayout2<ICoordinateSystemView>(view as ICartesianCoordinateSystem, definition);
                    case Orientation.Horizontal: return new IntervalAxisLabelLayout<ICoordinateSystemView>(view as ICartesianCoordinateSystem, definition);
                }
            return null;
        }
        /// <summary>
        /// Answers to a single interface type string; any other request gets null.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 61127))
                return this;
            return null;
        }
    }
    /// <summary>
    /// Layout used for horizontal axes. It overrides the factory methods so that every tick line,
    /// tick label and label node it creates is an interval-aware type the helper can hide.
    /// </summary>
    internal class IntervalAxisLabelLayout<T>
         : AxisLabelLayout<T>
         where T : ICoordinateSystemView
    {
        public IntervalAxisLabelLayout(T view, IAxisDefinition definition)
            : base(view, definition) { }
        protected override ITickRotateLine CreateTickLine(
            double value, AxisLabelView2 tick)
        {
            return new IntervalTickLineView(
                this, value, tick);
        }
        protected override TickLabelView CreateTickLabel(
            string text, double value, AggregateValue key,
            List<AggregateValue> path)
        {
            return new IntervalAxisTickLabel(
                    this, text, value, key,
                    path, labelLayoutPolicy._wordWrapSeparators());
        }
        protected override IHierarchyNode CreateLabelNode(
            string text, double value,
            List<AggregateValue> path)
        {
            // The numeric value is cast to AggregateValue, and no word-wrap separators are passed,
            // unlike for tick labels.
            return new IntervalCompositeLabel(
                this, text, (AggregateValue)value,
                path, null);
        }
        /// <summary>
        /// Flags are set before base rendering so that hidden items already report themselves
        /// invisible when drawn. The definition must implement IAxisIntervalInfo, because its
        /// major, minor and label intervals are read without a null check.
        /// </summary>
        protected override void RenderLabels(
            IRenderSurface surface, IRectangle bounds,
            IRenderState state)
        {
            var intervals = _getDefinition() as IAxisIntervalInfo;
            AxisIntervalHelper._hideAxisTicks(GetMajorTickViews(), intervals._majorTickInterval);
            AxisIntervalHelper._hideAxisTicks(GetMinorTickViews(), intervals._minorTickInterval);

            // Only the major tick labels are thinned, and they use the label interval rather than
            // either tick interval.
            AxisIntervalHelper._hideAxisLabels(this._majorTickLabelViews(), intervals._labelInterval);

            base.RenderLabels(surface, bounds, state);
        }
    }
    /// <summary>
    /// Layout used for vertical axes, built on AxisLabelLayout2, with the same factory overrides
    /// and the same hiding before rendering.
    /// </summary>
    internal class IntervalAxisLabelLayout2<T>
         : AxisLabelLayout2<T>
         where T : ICoordinateSystemView
    {
        public IntervalAxisLabelLayout2(T view, IAxisDefinition definition)
            : base(view, definition) { }
        protected override ITickRotateLine CreateTickLine(
            double value, AxisLabelView2 tick)
        {
            return new IntervalTickLineView(
                this, value, tick);
        }
        protected override TickLabelView CreateTickLabel(
            string text, double value, AggregateValue key,
            List<AggregateValue> path)
        {
            return new IntervalAxisTickLabel(
                    this, text, value, key,
                    path, labelLayoutPolicy._wordWrapSeparators());
        }
        protected override IHierarchyNode CreateLabelNode(
            string text, double value,
            List<AggregateValue> path)
        {
            return new IntervalCompositeLabel(
                    this, text, (AggregateValue)value,
                    path, null);
        }
        /// <summary>
        /// Follows the same order as the horizontal layout: ticks and labels are flagged first,
        /// then the base class renders.
        /// </summary>
        protected override void RenderLabels(
            IRenderSurface surface, IRectangle bounds,
            IRenderState state)
        {
            var intervals = _getDefinition() as IAxisIntervalInfo;
            AxisIntervalHelper._hideAxisTicks(GetMajorTickViews(), intervals._majorTickInterval);
            AxisIntervalHelper._hideAxisTicks(GetMinorTickViews(), intervals._minorTickInterval);

            AxisIntervalHelper._hideAxisLabels(this._majorTickLabelViews(), intervals._labelInterval);

            base.RenderLabels(surface, bounds, state);
        }
    }
    /// <summary>
    /// Hierarchical label node whose visibility is forced off when _intervalHidden is set, which
    /// the helper does when the node's first child is hidden; otherwise the base visibility rule
    /// applies.
    /// </summary>
    internal class IntervalCompositeLabel : CompositeLabel, IIntervalHiddenOption, IView, IInterfaceQuery
    {
        public IntervalCompositeLabel(IAxisView axisView, string text, AggregateValue value, List<AggregateValue> path, List<string> separators = null)
            : base(axisView, text, value, path, separators) { }
        public bool _intervalHidden { get; set; }
        public override bool _isVisible()
        {
            if (_intervalHidden)
                return false;
            return base._isVisible();
        }
    }
    /// <summary>
    /// Leaf tick label that the label interval can hide; when the flag is false, visibility falls
    /// back to the base class.
    /// </summary>
    internal class IntervalAxisTickLabel : AxisTickLabel, IIntervalHiddenOption, IView, IInterfaceQuery
    {
        public IntervalAxisTickLabel(IAxisView axisView, string text, double value, AggregateValue key, List<AggregateValue> path, List<string> separators = null)
            : base(axisView, text, value, key, path, separators) { }
        public bool _intervalHidden { get; set; }
        public override bool _isVisible()
        {
            if (_intervalHidden)
                return false;
            return base._isVisible();
        }
    }
    /// <summary>
    /// Tick line that the major or minor tick interval can hide through the same flag.
    /// </summary>
    internal class IntervalTickLineView : RotatedTickLineView, IIntervalHiddenOption, IView, IInterfaceQuery
    {
        public IntervalTickLineView(IAxisView axisView, double value, AxisLabelView2 tick)
            : base(axisView, value, tick) { }
        public bool _intervalHidden { get; set; }
        public override bool _isVisible()
        {
            if (_intervalHidden)
                return false;
            return base._isVisible();
        }
    }
    internal class PointKeyLegendBuilder : CategoryLegendBuilder
    {
        public PointKeyLegendBuilder(SymbolDefinitionHolder holder, DataFieldBinding binding)
            : base(holder, binding) { }
        /// <summary>
        /// Cartesian points are keyed by the index returned from their series data model, so points
        /// with the same index share a key. All other points use the aggregate value read through
        /// the binding.
        /// </summary>
        protected AggregateValue _getPointKey(IChartPointView point, DataFieldBinding binding)
        {
            if (point is ICartesianPointView)
                return (AggregateValue)(double)(point as ICartesianPointView)._getCartesianSeriesView()._getCartesianSeriesDataModel()._index();
            return ReadPointAggregate(point, binding);
        }
        /// <summary>
        /// Builds one legend item per distinct key and maps each key to every point that produced
        /// it, skipping points with an empty model. For example, three points with keys 0, 0 and 1
        /// yield two items, with key 0 mapped to two points.
        /// </summary>
        protected override void InitializeLegend(IPlotView2 plot)
        {
            List<IPluginConfig> plugins = plot._getDefinition()._plotAreaOption.plugins;
            PluginCollection pluginCollection = plot._getDefinition()._pluginCollection;
            List<IChartPointView> pointViews = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(_legend, plugins, pluginCollection)._getPointViews(plot, _legend);
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, plot._getDefinition()._pluginCollection);
            List<PointLegendItem> items = new List<PointLegendItem>();

            foreach (var point in pointViews)
            {
                if (point._isEmptyModel())
                    continue;

                AggregateValue key = _getPointKey(point, _definition);
                List<IChartPointView> points = _legend._dataPointKeysMap._get(key);
                // The item's text and value come from the first point seen for a key; later points
                // with the same key are only added to that key's list.
                if (points == null)
                {
                    points = new List<IChartPointView>();
                    _legend._dataPointKeysMap._set(key, points);
                    AggregateValue value = ReadPointAggregate(point, _definition);
                    // Without a formatter, the value's own toString is used and the field's format
                    // is ignored.
                    string text = formatter != null
                        ? formatter.format(_definition._getFieldDefinition()._format, value, null)
                        : value.toString();
                    PointLegendItem item = new PointLegendItem(_legend, text, key, value, formatter);
                    item._setSymbol(BuildLegendSymbol());
                    items.Push(item);
                }
                points.Push(point);
            }

            // New items are appended in the order their keys were first met.
            _legend.__items.Push(items.toArray());
        }
    }
    internal class SeriesLegendBuilder : ILegendInitializerBuilderHost, IInterfaceQuery, IPlugin
    {
        public string Name { get; private set; } = "legend.series.builder";
        public string Type { get; private set; } = TextResources.DecodeText("", 58321);
        public double priority { get; private set; } = 0;
        /// <summary>
        /// A legend that is a definition host gets a PointKeyLegendBuilder only if the host is a
        /// SymbolDefinitionHolder and its definition a DataFieldBinding, and gets null otherwise.
        /// Any other legend must be both an overlay legend and a ChartContext to get a
        /// DataLabelBuilder over the context's definitions.
        /// </summary>
        public ILegendInitializer _buildLegendInitializer(ILegend legend)
        {
            if (legend is ILegendDefinitionHost)
            {
                var host = legend as ILegendDefinitionHost;
                var definition = host._getDefinition();
                if (host is SymbolDefinitionHolder && definition is DataFieldBinding)
                    return new PointKeyLegendBuilder(
                            host as SymbolDefinitionHolder,
                            definition as DataFieldBinding);
                return null;
            }
            if (!(legend is IOverlayLegend) || !(legend is ChartContext))
                return null;

            var context = legend as ChartContext;
            List<DataFieldBinding> definitions = context._definitions.asArray<DataFieldBinding>();
            return new DataLabelBuilder(context, definitions);
        }
        /// <summary>
        /// Returns this for either of two accepted interface strings and null for any other.
        /// </summary>
        public IInterfaceQuery queryInterface(string queryInterfaceType)
        {
            if (queryInterfaceType == TextResources.DecodeText("", 62111)
                    || queryInterfaceType == TextResources.DecodeText("", 57679))
                return this;
            return null;
        }
        public static readonly SeriesLegendBuilder _defaultPlugin = new SeriesLegendBuilder();
    }
}
