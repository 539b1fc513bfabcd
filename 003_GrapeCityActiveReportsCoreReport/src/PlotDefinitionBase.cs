/*
 * Builds waterfall chart plots and holds shared logic for cartesian plot definitions, view
 * ordering and series data models. PlotDefinitionPlugin2 is a factory: for a plot option of the
 * matching type, it checks the waterfall config, the category fields and the value aggregate types
 * before creating a WaterfallChartPlot. PlotViewFactory3 then pairs such a definition with
 * cartesian plot data to make a WaterfallPlotView. PlotDefinitionBase fills its value and detail
 * encoding arrays in LoadEncodingDefinitions, which _valueDefinitions, _detailDefinitions and
 * _isStack read back. It also picks a coordinate-system name from the axis mode and whether
 * categories are stacked. CompositeViewOrderComparer chains a hover-policy comparer with either
 * SeriesItemComparer or ViewOrderComparer, and SeriesModel and MirroredSeriesModel hold a group's
 * series, points, dimensions and encodings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin acting as a plot definition factory; its name, type and priority are fixed once in
    /// the constructor and exposed through read-only public properties.
    /// </summary>
    internal class PlotDefinitionPlugin2 : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public PlotDefinitionPlugin2()
        {
            Name = TextResources.DecodeText("", 63283);
            priority = ChartDataLoader.GetDoubleValue(1);
            Type = TextResources.DecodeText("", 58431);
        }
        /// <summary>
        /// The schema is looked up from b.data before the type is checked. The method returns null,
        /// rather than throwing, both when the option type does not match and when IsPlotApplicable
        /// rejects the option.
        /// </summary>
        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition a, PlotOption2 b, ICoordinateSystemHolder c)
        {
            ISchema d = a._findDataSchema(b.data);
            if (b.type == TextResources.DecodeText("", 58134))
            {
                if (IsPlotApplicable(b, d))
                {
                    // The last two constructor arguments are always passed as null from this
                    // factory.
                    return new WaterfallChartPlot<IPlotAreaDefinition>(a, d, b, null, null);
                }
            }
            return null;
        }
        /// <summary>
        /// Applies three checks in order and stops at the first failure: a waterfall config must
        /// exist under config.bar, the category encoding must resolve to fields, and no value
        /// aggregate may have the excluded type. For example, an option with a waterfall config and
        /// a valid category, but with one value aggregate of the excluded type, yields false.
        /// </summary>
        protected bool IsPlotApplicable(PlotOption2 a, ISchema b)
        {
            if (a.config.bar.waterfall == null)
            {
                return false;
            }
            var c = a.encodings.category;
            if (!HasCategoryFields(c, b))
            {
                return false;
            }
            if (HasExcludedValueType(a.encodings.values))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A null field returns false before the list builder is ever called. Otherwise the
        /// category counts only if the hierarchical field definition list built against the schema
        /// is non-empty.
        /// </summary>
        private bool HasCategoryFields(ISortOptions a, ISchema b)
        {
            if (a.field == null)
            {
                return false;
            }
            if (DataFieldDefinitionListBuilder._dataFieldDefinitionListBuilder._buildHierarchicalDataFieldDefinitionList(a, b).Count == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true at the first aggregate whose type string equals the decoded text, and false
        /// for an empty list. A null list throws, since foreach dereferences it.
        /// </summary>
        private bool HasExcludedValueType(List<IFieldAggregate> a)
        {
            foreach (IFieldAggregate item in a)
            {
                if (item.type == TextResources.DecodeText("", 63210))
                {
                    return true;
                }
            }
            return false;
        }
        public string Name
        {
            get { return pluginName; }
            private set { pluginName = value; }
        }
        public string Type
        {
            get { return pluginType; }
            private set { pluginType = value; }
        }
        public double priority
        {
            get { return pluginPriority; }
            private set { pluginPriority = value; }
        }
        /// <summary>
        /// Shared instance created once when the type is initialised.
        /// </summary>
        public static readonly PlotDefinitionPlugin2 _defaultPlugin = new PlotDefinitionPlugin2();
        private string pluginName;
        private string pluginType;
        private double pluginPriority;
        /// <summary>
        /// Returns itself for either of two decoded interface names, using exact ordinal string
        /// equality; any other name yields null.
        /// </summary>
        public IInterfaceQuery queryInterface(string a)
        {
            if (a == TextResources.DecodeText("", 61339) || a == TextResources.DecodeText("", 58091))
            {
                return this;
            }
            return null;
        }
    }
    /// <summary>
    /// View builder that produces a waterfall view only when the definition implements
    /// IWaterfallPlotDefinition and the data is an ICartesianPlotDataModel; any other combination
    /// returns null.
    /// </summary>
    internal class PlotViewFactory3 : IPlotViewBuilder
    {
        public IPlotViewBase _buildPlotView(IPlotAreaView a, IPlotDefinition2 b, IPlotData c)
        {
            if (b is IWaterfallPlotDefinition)
            {
                if (c is ICartesianPlotDataModel)
                {
                    return new WaterfallPlotView<IPlotAreaView>(a, (IWaterfallPlotDefinition)b, (ICartesianPlotDataModel)c);
                }
            }
            return null;
        }
    }
    internal abstract partial class PlotDefinitionBase<T0> : PlotBase<T0, IEncodingsDefinitionSource>, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T0 : IPlotDefinition
    {
        /// <summary>
        /// Treats the plot as stacked when the first loaded detail definition is a
        /// DetailDefinition. It returns false when the list is null or its count does not exceed
        /// ChartDataLoader.GetIntValue(0), so it depends on LoadEncodingDefinitions having run.
        /// </summary>
        public bool _isStack()
        {
            var a = _detailDefinitions();
            if (a == null || a.Count <= ChartDataLoader.GetIntValue(0))
            {
                return false;
            }
            else
            {
                return ArrayExtensions.Get(a, ChartDataLoader.GetIntValue(0)) is DetailDefinition;
            }
        }
        public IOrderComparer<IView> _visualViewOrderComparer
        {
            get { return visualViewOrderComparer; }
            private set { visualViewOrderComparer = value; }
        }
        public IValueEncoding[] _valueDefinitions()
        {
            return valueDefinitions;
        }
        public List<ISingleFieldDetailEncoding> _detailDefinitions()
        {
            return detailDefinitions;
        }
        /// <summary>
        /// Default encodings: empty lists for details, values and the two aggregated-field slots,
        /// and null for every other slot.
        /// </summary>
        protected override IEncodingsDefinitionSource CreateEncodingsDefinition()
        {
            return new CartesianEncodingsDefinition(null, new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());
        }
        /// <summary>
        /// With a category encoding, all value encodings are kept. Without one, they are split into
        /// X-axis value encodings and the rest, and the X-axis list wins if its count passes the
        /// ChartDataLoader.GetIntValue(0) check. So, with no category and encodings X1, Y1 and Y2,
        /// the result is either [X1] or [Y1, Y2].
        /// </summary>
        protected void LoadEncodingDefinitions()
        {
            var a = _encodingsDefinition;
            List<IValueEncoding> b = a._valueEncodingDefinitions;
            // Resets to an empty array first, so valueDefinitions is non-null even when there are
            // no value encodings.
            valueDefinitions = new IValueEncoding[0];
            if (b != null && b.Count > ChartDataLoader.GetIntValue(0))
            {
                if (a._getCategoryEncodingDefinition() != null)
                {
                    valueDefinitions = b.ToArray();
                }
                else
                {
                    List<IValueEncoding> c = new List<IValueEncoding>();
                    List<IValueEncoding> d = new List<IValueEncoding>();
                    foreach (IValueEncoding e in b)
                    {
                        if (e is IXAxisValueEncoding)
                        {
                            ArrayExtensions.Push(c, e);
                        }
                        else
                        {
                            ArrayExtensions.Push(d, e);
                        }
                    }
                    if (c.Count > ChartDataLoader.GetIntValue(0))
                    {
                        valueDefinitions = c.ToArray();
                    }
                    else
                    {
                        valueDefinitions = d.ToArray();
                    }
                }
            }
            // Rebuilt on every call. Only ISingleFieldDetailEncoding entries are kept, and other
            // detail encodings are dropped silently.
            detailDefinitions = new List<ISingleFieldDetailEncoding>();
            if (a._detailEncodingDefinitions != null && a._detailEncodingDefinitions.Count > ChartDataLoader.GetIntValue(0))
            {
                foreach (IDetailEncoding g in a._detailEncodingDefinitions)
                {
                    if (g is ISingleFieldDetailEncoding)
                    {
                        var h = g as ISingleFieldDetailEncoding;
                        ArrayExtensions.Push(detailDefinitions, h);
                    }
                }
            }
        }
        /// <summary>
        /// When axisMode is nonzero and swapAxes is set, the result is always false. Otherwise it
        /// is true only if some detail encoding's _group, as an int, equals
        /// ChartDataLoader.GetIntValue(3) and a category encoding exists.
        /// </summary>
        protected bool HasStackedCategory()
        {
            if ((int)_plotConfigOption.axisMode != 0)
            {
                if (_plotConfigOption.swapAxes != false)
                {
                    return false;
                }
            }
            // Filters the raw _detailEncodingDefinitions, not the filtered detailDefinitions
            // field, so detail encodings that are not single-field also count here.
            if (ArrayExtensions.filter(_encodingsDefinition._detailEncodingDefinitions, t => (int)t._group == ChartDataLoader.GetIntValue(3))
                .Count() > ChartDataLoader.GetIntValue(0))
            {
                return (_encodingsDefinition._getCategoryEncodingDefinition() != null);
            }
            else
            {
                return false;
            }
        }
        public DataVisualization.Options.AxisMode _getAxisMode()
        {
            return _plotConfigOption.axisMode;
        }
        /// <summary>
        /// Chooses one of six names: stacked-category or not, crossed with axisMode equal to
        /// ChartDataLoader.GetIntValue(1), equal to ChartDataLoader.GetIntValue(3), or anything
        /// else.
        /// </summary>
        public override string _getCoordinateSystemType()
        {
            var a = (int)_plotConfigOption.axisMode;
            if (HasStackedCategory())
            {
                if (a == ChartDataLoader.GetIntValue(1))
                {
                    return TextResources.DecodeText("", 59746);
                }
                else
                {
                    if (a == ChartDataLoader.GetIntValue(3))
                    {
                        return TextResources.DecodeText("", 61220);
                    }
                    else
                    {
                        return TextResources.DecodeText("", 60570);
                    }
                }
            }
            else
            {
                if (a == ChartDataLoader.GetIntValue(1))
                {
                    return TextResources.DecodeText("", 63030);
                }
                else
                {
                    if (a == ChartDataLoader.GetIntValue(3))
                    {
                        return TextResources.DecodeText("", 62100);
                    }
                    else
                    {
                        return TextResources.DecodeText("", 61133);
                    }
                }
            }
        }
        /// <summary>
        /// Always the same decoded data-model type name, whatever the configuration.
        /// </summary>
        public override string _getDataModelType()
        {
            return TextResources.DecodeText("", 60015);
        }
        private List<ISingleFieldDetailEncoding> detailDefinitions;
        private IValueEncoding[] valueDefinitions;
        private IOrderComparer<IView> visualViewOrderComparer;
    }
    /// <summary>
    /// Orders views by running several comparers in sequence, with earlier comparers taking
    /// precedence.
    /// </summary>
    internal class CompositeViewOrderComparer : IOrderComparer<IView>
    {
        /// <summary>
        /// The hover policy's comparer goes first when it exists. Exactly one of SeriesItemComparer
        /// or ViewOrderComparer is then appended, so the list holds one or two comparers.
        /// SeriesItemComparer is chosen when the selection mode is nonzero or the plot stacks.
        /// </summary>
        public CompositeViewOrderComparer(ICartesianPlotDefinition a)
        {
            comparers = new List<IOrderComparer<IView>>();
            IOrderComparer<IView> b = a._hoverBehaviorPolicy._visualViewOrderComparer;
            if (b != null)
            {
                comparers.Add(b);
            }
            if ((int)a._getDvConfigOption().selectionMode != 0 || a._isStack())
            {
                comparers.Add(SeriesItemComparer.Instance);
            }
            else
            {
                comparers.Add(ViewOrderComparer.Instance);
            }
        }
        /// <summary>
        /// Returns the first result that differs from ChartDataLoader.GetDoubleValue(0). Ties fall
        /// through to the next comparer, and if all comparers tie, that same tie value is returned.
        /// </summary>
        public double _compare(IView a, IView b)
        {
            foreach (IOrderComparer<IView> c in comparers)
            {
                double d = c._compare(a, b);
                if (d != ChartDataLoader.GetDoubleValue(0))
                {
                    return d;
                }
            }
            return ChartDataLoader.GetDoubleValue(0);
        }
        private readonly List<IOrderComparer<IView>> comparers;
    }
    internal class ViewOrderComparer : IOrderComparer<IView>
    {
        /// <summary>
        /// Handles four type pairs: series against point, point against series, series against
        /// series, and point against point. Any other pairing gives
        /// ChartDataLoader.GetDoubleValue(0). The point-against-series case negates the
        /// series-against-point result, so compare(p, s) is always the negative of compare(s, p).
        /// </summary>
        public double _compare(IView a, IView b)
        {
            if (a is ISeriesPointView)
            {
                if (a is ICartesianSeriesView)
                {
                    if (b is IChartPointView)
                    {
                        if (b is ICartesianPointView)
                        {
                            return CompareBarToSeries(a as ICartesianSeriesView, b as ICartesianPointView);
                        }
                    }
                }
            }
            if (a is IChartPointView)
            {
                if (a is ICartesianPointView)
                {
                    if (b is ISeriesPointView)
                    {
                        if (b is ICartesianSeriesView)
                        {
                            return -CompareBarToSeries(b as ICartesianSeriesView, a as ICartesianPointView);
                        }
                    }
                }
            }
            if (a is ISeriesPointView)
            {
                if (a is ICartesianSeriesView)
                {
                    if (b is ISeriesPointView)
                    {
                        if (b is ICartesianSeriesView)
                        {
                            return CompareBars(a as ICartesianSeriesView, b as ICartesianSeriesView);
                        }
                    }
                }
            }
            if (a is IChartPointView)
            {
                if (a is ICartesianPointView)
                {
                    if (b is IChartPointView)
                    {
                        if (b is ICartesianPointView)
                        {
                            return CompareSeries(a as ICartesianPointView, b as ICartesianPointView);
                        }
                    }
                }
            }
            return ChartDataLoader.GetDoubleValue(0);
        }
        /// <summary>
        /// Points from different series, compared by reference, are ordered by their series through
        /// CompareBars. Within one series, a selected point against an unselected one gives
        /// GetDoubleValue(1), and the reverse gives GetDoubleValue(26).
        /// </summary>
        protected double CompareSeries(ICartesianPointView b, ICartesianPointView c)
        {
            if (b._getCartesianSeriesView() != c._getCartesianSeriesView())
            {
                return CompareBars(b._getCartesianSeriesView(), c._getCartesianSeriesView());
            }
            if (b._isSelected() == true)
            {
                if (c._isSelected() == false)
                {
                    return ChartDataLoader.GetDoubleValue(1);
                }
            }
            if (b._isSelected() == false)
            {
                if (c._isSelected() == true)
                {
                    return ChartDataLoader.GetDoubleValue(26);
                }
            }
            // Falls back to the index difference; for example, indexes 5 and 2 give 3.
            return b._index() - c._index();
        }
        /// <summary>
        /// Applies the same selection rule as CompareSeries, then falls back to the difference of
        /// the series data model indexes.
        /// </summary>
        protected double CompareBars(ICartesianSeriesView b, ICartesianSeriesView c)
        {
            if (b._isSelected() == true)
            {
                if (c._isSelected() == false)
                {
                    return ChartDataLoader.GetDoubleValue(1);
                }
            }
            if (b._isSelected() == false)
            {
                if (c._isSelected() == true)
                {
                    return ChartDataLoader.GetDoubleValue(26);
                }
            }
            return b._getCartesianSeriesDataModel()._index() - c._getCartesianSeriesDataModel()._index();
        }
        /// <summary>
        /// A series against one of its own points always returns GetDoubleValue(26). Otherwise the
        /// series order from CompareBars decides, and a tie there also yields GetDoubleValue(26).
        /// </summary>
        protected double CompareBarToSeries(ICartesianSeriesView b, ICartesianPointView c)
        {
            if (c._getCartesianSeriesView() == b)
            {
                return ChartDataLoader.GetDoubleValue(26);
            }
            double d = CompareBars(b, c._getCartesianSeriesView());
            if (d != ChartDataLoader.GetDoubleValue(0))
            {
                return d;
            }
            return ChartDataLoader.GetDoubleValue(26);
        }
        public static readonly ViewOrderComparer Instance = new ViewOrderComparer();
    }
    /// <summary>
    /// Data model for one cartesian group. It keeps its plot, its x and y dimensions, its
    /// encodings, and series and point lists, and passes the slice to the SliceView base.
    /// </summary>
    internal class SeriesModel : SliceView, ICartesianGroupDataModel, IDataItemsHost, IInterfaceQuery
    {
        /// <summary>
        /// Both lists start empty. The dimension and encoding arguments are stored as given, so
        /// null is accepted.
        /// </summary>
        public SeriesModel(ICartesianPlotDataModel a, IDimension b, IDimension c, EncodingDefinition d, IValueEncoding e, ISlice f) : base(f)
        {
            plot = a;
            seriesList = new List<ICartesianSeriesDataModel>();
            points = new List<ICartesianPointDataModel>();
            x = b;
            y = c;
            xEncodingDefinition = d;
            yValueDefinition = e;
        }
        public ICartesianPlotDataModel _plot()
        {
            return plot;
        }
        public List<ICartesianSeriesDataModel> _seriesList()
        {
            return seriesList;
        }
        /// <summary>
        /// Keeps the series whose _filtered flag, read as 0 or 1, equals
        /// ChartDataLoader.GetIntValue(0).
        /// </summary>
        public List<ICartesianSeriesDataModel> _filteredSeriesList()
        {
            return ArrayExtensions.filter(seriesList, t => (((t._filtered ? 1 : 0) == ChartDataLoader.GetIntValue(0))));
        }
        public List<ICartesianPointDataModel> _points()
        {
            return points;
        }
        public IDimension _x()
        {
            return x;
        }
        public IDimension _y()
        {
            return y;
        }
        /// <summary>
        /// Returns the stored x encoding definition, or null when none was given to the
        /// constructor.
        /// </summary>
        public EncodingDefinition _xEncodingDefinition()
        {
            if (xEncodingDefinition != null)
            {
                return xEncodingDefinition;
            }
            else
            {
                return null;
            }
        }
        public IValueEncoding _yValueDefinition()
        {
            return yValueDefinition;
        }
        /// <summary>
        /// This model answers no interface queries.
        /// </summary>
        public IInterfaceQuery queryInterface(string a)
        {
            return null;
        }
        private readonly ICartesianPlotDataModel plot;
        private List<ICartesianSeriesDataModel> seriesList;
        private readonly List<ICartesianPointDataModel> points;
        private readonly IDimension x;
        private readonly IDimension y;
        private readonly IValueEncoding yValueDefinition;
        private readonly EncodingDefinition xEncodingDefinition;
    }
    /// <summary>
    /// Series group that can be paired with a mirror group. It adds a mirror dimension and a
    /// direction flag, both fixed at construction.
    /// </summary>
    internal class MirroredSeriesModel : SeriesModel, IMirrorGroupDataModel, ICartesianGroupDataModel, IDataItemsHost, IInterfaceQuery
    {
        public MirroredSeriesModel(ICartesianPlotDataModel a, IDimension b, IDimension c, EncodingDefinition d, IValueEncoding e, ISlice f, IPointKeyProvider g, bool h) : base(a, b, c, d, e, f)
        {
            // The mirror link starts null; it is the only field here that can be reassigned after
            // construction, through the public _mirrorGroup setter.
            _mirrorGroup = null;
            mirrorDimension = g;
            isForwardDirection = h;
        }
        public IMirrorGroupDataModel _mirrorGroup
        {
            get { return mirrorGroup; }
            set { mirrorGroup = value; }
        }
        public IPointKeyProvider _mirrorDimension()
        {
            return mirrorDimension;
        }
        public bool _isForwardDirection()
        {
            return isForwardDirection;
        }
        private readonly IPointKeyProvider mirrorDimension;
        private readonly bool isForwardDirection;
        private IMirrorGroupDataModel mirrorGroup;
    }
}
