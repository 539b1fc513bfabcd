/*
 * Builds and owns every error bar item on a Cartesian plot. _buildOverlayItemViews slices each
 * group view by the option's detail level, wraps each slice in an ErrorBarSeries, keeps the series
 * that produced items, and binds point views only after all series exist. useData later refreshes
 * the kept series and re-runs conditional formatting on each item. The overlay also serves the
 * items' shared state: orientation, the calculator and a lazily built annotation style.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ErrorBarOverlayView : OverlayViewBase<ICartesianPlotView, IErrorBarOverlayOwner>, IErrorBarOverlay, IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayContainer, IOverlayOptionHolder, IRangePolicyProvider
    {
        public ErrorBarOverlayView(ICartesianPlotView plotView, IErrorBarCalculator calculator, IErrorBarOverlayOwner owner) : base(plotView, owner)
        {
            this.calculator = calculator;
            groups = new List<ErrorBarSeries>();
        }
        public IErrorBarOverlayOwner _erroBarDefinition()
        {
            return definition;
        }
        public List<ErrorBarSeries> _groups()
        {
            return groups;
        }
        public IErrorBarCalculator _calculator()
        {
            return calculator;
        }
        /// <summary>
        /// For Auto, the swapped-axes flag, read as 0 or 1, is compared with the loader value for
        /// index 0. Any explicit orientation other than Vertical is treated as horizontal.
        /// </summary>
        public bool _isVertical()
        {
            if (_erroBarDefinition()._getErrorBarOption().orientation == ErrorBarOrientation.Auto)
            {
                return (Owner._isSwapedAxes() ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            return _erroBarDefinition()._getErrorBarOption().orientation == ErrorBarOrientation.Vertical;
        }
        /// <summary>
        /// True when the axis-swap comparison and the vertical result agree, so swapping the axes
        /// or changing the orientation flips it.
        /// </summary>
        public bool _isYRelated()
        {
            return ((Owner._isSwapedAxes() ? 1 : 0) == ChartDataLoader.GetIntValue(0)) == _isVertical();
        }
        /// <summary>
        /// The detail level from the error bar option controls how the Cartesian group view is
        /// divided into slices.
        /// </summary>
        protected List<SeriesSlice> SliceGroupViews(GroupView groupView)
        {
            var detailLevel = _erroBarDefinition()._getErrorBarOption().detailLevel;
            return new SeriesSlicer()._slice(groupView._getCartesianGroupView(), detailLevel, ChartDataLoader.GetIntValue(0) != 0);
        }
        protected override IStyle2 CreateDefaultStyle()
        {
            return StyleBuilder._buildStrokeStyle(null, TextResources.DecodeText("", 59534), ChartDataLoader.GetIntValue(1), null, null);
        }
        public override void _buildOverlayItemViews()
        {
            base._buildOverlayItemViews();
            var allSeries = new List<ErrorBarSeries>();
            foreach (GroupView groupView in _getGroupViews())
            {
                foreach (SeriesSlice slice in SliceGroupViews(groupView))
                {
                    var series = new ErrorBarSeries(slice, this, groupView);
                    series._createOrUpdateItems();
                    ArrayExtensions.Push(allSeries, series);
                    // Only series with more items than the loader's index-0 value join groups and
                    // add their items to the overlay's item list; every series still goes into
                    // allSeries.
                    if (series._itemViews().Count > ChartDataLoader.GetIntValue(0))
                    {
                        ArrayExtensions.Push(groups, series);
                        ArrayExtensions.Push(_itemViews(), ArrayExtensions.toArray(series._itemViews()));
                    }
                }
            }
            // Binding waits until every series has built its items, and it runs for all series,
            // including those left out of groups.
            foreach (ErrorBarSeries series in allSeries)
            {
                series._bindPointView();
            }
        }
        /// <summary>
        /// Only the kept series are refreshed. The conditional rules run after the refresh so that
        /// their plus and minus overrides replace the freshly loaded amounts.
        /// </summary>
        public override void useData()
        {
            foreach (ErrorBarSeries series in groups)
            {
                series._createOrUpdateItems();
            }
            foreach (IChartElement itemView in _itemViews())
            {
                itemView._runConditionalFormatRules();
            }
        }
        /// <summary>
        /// Built once and cached: the default stroke style is cloned, the option's style is
        /// applied, and the fill is cleared. Later option changes do not reach the cache.
        /// </summary>
        public IStyle2 _annotationStyle()
        {
            if (annotationStyle == null)
            {
                var style = ShapeStyleCloner._styleCloneMaker._cloneOf(_getDefaultStyle());
                ChartOptionConverter._applyStyleOption(style, _erroBarDefinition()._getErrorBarOption().style);
                style.Fill = ChartColor.None();
                annotationStyle = style;
            }
            return annotationStyle;
        }
        public List<IOverlayItem> overlayItems
        {
            get
            {
                // Maps over a sliced copy of the item list, so the overlay's own list is not
                // passed to the mapping.
                return ArrayExtensions.Map(ArrayExtensions.slice(_itemViews()), item => item._toOverlayItemModel());
            }
        }
        public IRangeCalculator buildRangePolicy()
        {
            return new OverlayRangeCalculator(this);
        }
        /// <summary>
        /// Cache behind _annotationStyle; it stays null until the first call.
        /// </summary>
        private IStyle2 annotationStyle;
        private readonly IErrorBarCalculator calculator;
        private readonly List<ErrorBarSeries> groups;
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 62829))
            {
                return this;
            }
            return base.queryInterface(name);
        }
    }
}
