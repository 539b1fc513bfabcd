/*
 * Builds and draws a parallel-coordinates plot: one series view per series model from the data
 * model, and one axis per category value of the data model. Each category value gets a point group
 * (an IDimension) that collects the values of the points in it. These groups are built on first
 * use and cleared on each data layout, and axis views are made only for categories that have a
 * group. BuildVisualViews fills the list of drawable views with series views first and then their
 * point views. Draw renders the axes, then those views, sorted when the plot definition has a
 * comparer, and keeps the sorted list so hit testing checks views from the top down.
 */
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;
using AxisType = GrapeCity.DataVisualization.Options.AxisType;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;

    internal abstract class ParallelPlotViewBase<T0, T1, T2, T3> : PlotBase2<T0, T2, T3, IParallelPointView>, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, ISeriesCollectionModel, IPlotModel
        where T0 : IPlotAreaView
        where T1 : IParallelSeriesView
        where T2 : IPlotDataModel
        where T3 : IParallelPlotDataModel
    {
        /// <summary>
        /// Axis views from the last coordinate-system attach; one per category value that has a
        /// point group.
        /// </summary>
        private List<IAxisView2> axisViews;
        /// <summary>
        /// Sorted copy of the visual views kept by Draw when a comparer is set; when it is empty,
        /// hit testing uses the unsorted visual views.
        /// </summary>
        private List<IView> orderedViews;
        /// <summary>
        /// Cache of point groups, lined up by index with the data model's category values; null
        /// means it must be built again.
        /// </summary>
        private List<IDimension> pointGroups;
        protected readonly List<T1> parallelSeriesViews;
        private List<IView> visualViews;

        /// <summary>
        /// Called from the base constructor through CreateSeriesViews, so an override runs before
        /// any derived constructor body; a null result drops that series.
        /// </summary>
        protected abstract T1 CreateSeriesView(IParallelSeriesDataModel seriesModel);

        public ParallelPlotViewBase(T0 plotAreaView, T2 plotModel, T3 dataModel) : base(plotAreaView, plotModel, dataModel)
        {
            _visualViews = new List<IView>();
            axisViews = new List<IAxisView2>();
            orderedViews = new List<IView>();
            parallelSeriesViews = CreateSeriesViews();
        }

        /// <summary>
        /// A rule whose option type is "all" goes only to the series views; the base class sees
        /// every other rule type.
        /// </summary>
        protected override void _applyConditionFormattingRule(IConditionalFormattingRule rule)
        {
            if (rule._option.type == "all")
            {
                var seriesViews = _getParallelSeriesViews();
                for (var i = 0; i < seriesViews.Length; i++)
                {
                    seriesViews[i]._applyConditionFormattingRule(rule);
                }
                return;
            }

            base._applyConditionFormattingRule(rule);
        }

        /// <summary>
        /// Series views finish their rule handling before the base class does.
        /// </summary>
        protected override void _afterApplyConditionFormattingRules()
        {
            foreach (var v in _getParallelSeriesViews())
            {
                v._afterApplyConditionFormattingRules();
            }
            base._afterApplyConditionFormattingRules();
        }

        /// <summary>
        /// Only Y axes are passed on, and they are matched to category values by position in
        /// CreateAxisViews.
        /// </summary>
        protected override void _attachCoordinateSystem(List<IAxis2> axes)
        {
            var categoryValues = _plotDataModel_._getCategoryValues();
            axisViews = CreateAxisViews(categoryValues, axes.filter(axis => axis.type == AxisType.Y));
        }

        public override void _layoutData()
        {
            // Clearing the cache makes the next GetPointGroups rebuild the groups and assign point
            // values again from the current data.
            pointGroups = null;
            base._layoutData();
        }

        /// <summary>
        /// Series views go in before point views, so points are drawn over their series and are
        /// hit-tested first.
        /// </summary>
        protected override void BuildVisualViews(IRenderSurface renderSurface, IRectangle bounds, IRenderState renderState)
        {
            base.BuildVisualViews(renderSurface, bounds, renderState);
            _visualViews.setLength(0);
            LayoutSeries(renderSurface, bounds, renderState);

            // The old sorted order no longer matches the new views, so hit testing falls back to
            // _visualViews until the next Draw.
            orderedViews.setLength(0);
            foreach (var pointView in _getPointViews())
            {
                _visualViews.Push(pointView);
            }
        }

        /// <summary>
        /// Each series view is added to the visual views and then laid out inside the same bounds.
        /// </summary>
        protected void LayoutSeries(IRenderSurface renderSurface, IRectangle bounds, IRenderState renderState)
        {
            foreach (var seriesView in parallelSeriesViews)
            {
                _visualViews.Push((IView)seriesView);
                seriesView._layout(renderSurface, bounds, renderState);
            }
        }

        protected List<IAxisView2> CreateAxisViews(ICategoryValue[] categoryValues, List<IAxis2> axes)
        {
            var views = new List<IAxisView2>();
            for (var i = 0; i < categoryValues.Length; i++)
            {
                // A category with no matching Y axis gets default axis options; for example, with
                // three categories and two Y axes, the third category gets new AxisOptions(null,
                // null).
                var axis = i < axes.Count
                    ? axes.Get(i)
                    : new AxisOptions(null, null);
                var categoryValue = categoryValues.Get(i);
                var pointGroup = FindPointGroup(categoryValue);
                // A category without a point group gets no axis, which is the case for every
                // category when GetPointGroups returned an empty list.
                if (pointGroup != null)
                {
                    var axisView = CreateDimensionAxis(categoryValue, axis, pointGroup);
                    if (axisView != null)
                    {
                        views.Push(axisView);
                    }
                }
            }
            return views;
        }

        protected virtual IAxisView2 CreateDimensionAxis(ICategoryValue categoryValue, IAxis2 axis, IDimension pointGroup) => new DimensionAxis2(this, axis, categoryValue, pointGroup);

        /// <summary>
        /// Groups are built only when the plot has exactly one value definition; with zero or
        /// several, an empty list is cached and no axes or group lookups succeed.
        /// </summary>
        protected List<IDimension> GetPointGroups()
        {
            if (pointGroups == null)
            {
                var valueDefinitions = _plotDefinition_._getValueDefinitions();
                var valueDefinition = valueDefinitions.Length == 1 ? valueDefinitions.Get(0) : null;
                if (valueDefinition != null)
                {
                    pointGroups = BuildPointGroups(valueDefinition, _plotDataModel_._getCategoryValues());
                    // Runs right after the groups are assigned to the field, because
                    // AssignPointValues looks groups up through FindPointGroup, which reads this
                    // cache.
                    AssignPointValues();
                }
                else
                {
                    pointGroups = new List<IDimension>();
                }
            }
            return pointGroups;
        }

        /// <summary>
        /// The group is found by the category's index in the data model's category values; a
        /// category not in that list, or past the end of the groups, gives null.
        /// </summary>
        protected IDimension FindPointGroup(ICategoryValue categoryValue)
        {
            var groups = GetPointGroups();
            var index = _plotDataModel_._getCategoryValues().indexOf(categoryValue);
            return index >= 0 && index < groups.Count
                ? groups.Get(index)
                : null;
        }

        protected List<IDimension> BuildPointGroups(IValueEncoding valueDefinition, ICategoryValue[] categoryValues)
        {
            var list = new List<IDimension>();
            var scaleBuilder = new ScaleModelBuilder();
            var definition = _getDefinition();
            // Only Y axes that serve at least one plot are matched to categories, by position.
            var axisOptions = definition._axisOptions
               .filter(axis => axis.type == AxisType.Y && axis.plots.Count > 0);

            var coordinateSystemDefinition = _coordinateSystemView()._getDefinition();
            // Categories beyond those axes share the coordinate system's parallel axis option,
            // which is null when the definition does not provide one.
            var parallelAxisOption = coordinateSystemDefinition is IParallelAxisOptionSource optionSource
                ? optionSource._getParallelAxisOption()
                : null;
            // Each dimension uses the value encoding's aggregate when it has one, and
            // Aggregate.None otherwise.
            var aggregate = valueDefinition is IAggregatedValueEncoding aggregatedEncoding
                ? aggregatedEncoding._getAggregate()
                : GrapeCity.DataVisualization.Options.Aggregate.None;
            for (var i = 0; i < categoryValues.Length; i++)
            {
                var axis = i < axisOptions.Count
                    ? axisOptions[i]
                    : parallelAxisOption;
                var categoryValue = categoryValues[i];
                var fieldDefinition = categoryValue._getDataFieldDefinition();
                var encoding = new AggregateEncodingDefinition(definition, fieldDefinition, valueDefinition._sortDefinition, valueDefinition._excludeNulls, aggregate);
                var dimension = scaleBuilder.build(encoding, axis);
                // Each dimension's series definition holds the single field of its category and
                // takes its scale type from the built scale, which decides in AssignPointValues
                // whether values are numeric or categorical.
                var seriesDefinition = new ValueSeriesDefinition(valueDefinition, new List<IDataFieldDefinition> { fieldDefinition }, dimension._getDefinition()._getDefaultScaleType());
                list.Push(new Dimension2(seriesDefinition, categoryValue._getLabel()));
            }
            return list;
        }

        protected void AssignPointValues()
        {
            // Points from the filtered point views are sorted into the group of their category.
            foreach (IParallelPointView pointView in _filterPointViews())
            {
                var datum = pointView._getValue();
                var pointGroup = FindPointGroup(pointView._getCategoryValue());
                // On a non-category scale, a point's datum is added only when it has a value that
                // is not NaN; missing and NaN values are left out of the group.
                if (pointGroup._getDefinition()._getDefaultScaleType() != ScaleType.Category)
                {
                    var value = datum._value();
                    if (value.HasValue && !DoubleHelper.isNaN(value))
                    {
                        pointGroup._addValue(datum);
                    }
                    continue;
                }
                var list = pointGroup._dimensionValues();
                var flag = false;
                // On a category scale, a raw value already in the group reuses the position stored
                // for it.
                foreach (var current in list)
                {
                    if (DataValueConverter.AreEqual(current.rawValue, datum.rawValue))
                    {
                        datum._updatevalue(current._value());
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    continue;
                }

                // A new raw value is given the next 1-based position after the group's current
                // values; for example, raw values "A", "B", "A" on an empty group give 1, 2 and
                // then 1 again, provided _addValue adds each new item to _dimensionValues.
                datum._updatevalue(list.Count + 1.0);

                // The group stores its own item holding the raw value and its position, instead of
                // the point's datum.
                var item = new DataValueItem(datum.rawValue, null, null);
                item._updatevalue(datum._value());
                pointGroup._addValue(item);
            }
        }

        protected List<T1> CreateSeriesViews()
        {
            var list = new List<T1>();
            foreach (var seriesModel in _plotDataModel_._getSeriesList())
            {
                var seriesView = CreateSeriesView(seriesModel);
                if (seriesView == null) continue;
                list.Push(seriesView);
            }
            return list;
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }
            // Views are tried from the end of the list, which is the last drawn and so the
            // topmost; the first one hit wins, and the base class is asked only when none is hit.
            var list = orderedViews.Count > 0 ? orderedViews : _visualViews;
            for (var i = list.Count - 1; i >= 0; i--)
            {
                var info = list.Get(i)._hitTest(point, zLevel, filter);
                if (info != null)
                {
                    return info;
                }
            }
            return base._hitTest(point, zLevel, filter);
        }

        public List<IView> _visualViews
        {
            get => visualViews;
            private set => visualViews = value; // the value is set in the constructor
        }

        public IParallelPlotDataModel _getParallelPlotDataModel() => _plotDataModel_;
        public List<IAxisView2> _getAxisViews() => axisViews;
        /// <summary>
        /// Returns the series views as an array typed to the interface, in creation order.
        /// </summary>
        public IParallelSeriesView[] _getParallelSeriesViews() => parallelSeriesViews.asArray<IParallelSeriesView>().toArray<IParallelSeriesView>();

        public override List<IChartPointView> _getPointViews()
        {
            var list = new List<IChartPointView>();
            foreach (var item in parallelSeriesViews)
            {
                // Point views are collected series by series, in the order each series walks its
                // points.
                item._traversePointView<IEventState>((point, state) =>
                {
                    list.Push(point);
                }, null);
            }
            return list;
        }

        /// <summary>
        /// Returns true as soon as any series reports a selected point, and false when there are no
        /// series.
        /// </summary>
        public override bool _hasSelectedPointView()
        {
            foreach (var seriesView in parallelSeriesViews)
            {
                if (seriesView._hasSelectedPointView())
                {
                    return true;
                }
            }
            return false;
        }

        public override void Draw(IRenderSurface renderSurface, IRenderState renderState)
        {
            // Axes are rendered before all series and point views, so they lie underneath.
            foreach (var axisView in _getAxisViews())
            {
                axisView._render(renderSurface, renderState);
            }
            // The list is copied so sorting never changes _visualViews; the sorted copy is kept in
            // orderedViews so hit testing follows the drawing order.
            var list = _visualViews.slice();
            var comparer = _plotDefinition_._visualViewOrderComparer;
            if (comparer != null)
            {
                orderedViews = list;
                list.Sort(new Func<IView, IView, double>((x, y) => comparer._compare(x, y)));
            }
            for (var i = 0; i < list.Count; i++)
            {
                list.Get(i)._render(renderSurface, renderState);
            }
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            // Asking for this interface name returns the plot itself; every other name goes to the
            // base class.
            if (name == "IParallelPlotViewBase")
            {
                return this;
            }
            return base.queryInterface(name);
        }

        public List<ISeriesPointModel> seriesList
        {
            get
            {
                var list = new List<ISeriesPointModel>();
                foreach (var item in parallelSeriesViews)
                {
                    // Each series view is converted into a series point model; series that convert
                    // to null are left out of the list.
                    var seriesModel = ParallelModelConverter._toParallelSeriesModel(item);
                    if (seriesModel != null)
                    {
                        list.Push(seriesModel);
                    }
                }
                return list;
            }
        }
    }
}
