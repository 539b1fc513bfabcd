/*
 * Builds the plot view for cartesian charts that contain stock points. It adjusts the data-point
 * label option before label containers are created. It reports bar width from the chart config,
 * clamped into a range read from ChartDataLoader. It picks default padding by the x axis scale
 * type. It grows the outline rectangle to cover visible stock points that overlap the view.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.ActiveReports.Core.Export.Html.Page.HtmlRender;
using GrapeCity.ActiveReports.PageReportModel;
using System.Numerics;
using GrapeCity.DataVisualization.Chart.Components.Names;
using GrapeCity.DataVisualization.Chart.Components.Algorithm.Runtime;
using GrapeCity.DataVisualization.Chart.Components.Algorithm.Rendering.Shape;
using GrapeCity.DataVisualization.Chart.Components.Algorithm.Definition.Bar;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ChartViewBase<TPlotAreaView> : CartesianPlotView2<TPlotAreaView, ICartesianGroupView, ICartesianSeriesView, ICartesianPointView>, IBarPointView,
ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IBarSeriesContext, ISeriesContainer, IPlotModel where TPlotAreaView : IPlotAreaView
    {
        public ChartViewBase(TPlotAreaView plotAreaView, ICartesianPlotDefinition definition, ICartesianPlotDataModel dataModel) : base(plotAreaView, definition, dataModel)
        { }
        protected override IDataLabelView _makeLabelContainerView_(IDataLabelDefinition dataLabel)
        {
            var dataLabelOption = _dataPointDataLabelOption();
            // Only the option object shared by this plot's data-point labels and the given label
            // definition is changed. Other labels pass through unchanged.
            if (dataLabelOption != null && dataLabelOption == dataLabel._getDataLabelOption())
            {
                // The option is changed in place, so once the value is set, later calls find it
                // nonzero and skip this step.
                if (dataLabelOption.overlappingLabels == 0)
                {
                    dataLabelOption.overlappingLabels
= (GrapeCity.DataVisualization.Options.OverlappingLabels)ChartDataLoader.GetIntValue(1);
                }
            }
            return base._makeLabelContainerView_
(dataLabel);
        }
        public bool radial { get { return 0 != 0; } }
        /// <summary>
        /// A missing or NaN configured width returns a fallback loader value without clamping.
        /// Otherwise the width is cut down to the upper bound and then raised to the lower bound,
        /// so the lower bound wins if the two overlap.
        /// </summary>
        public double _barWidth()
        {
            var barWidth = ChartOptionsProvider._getDvConfigOption
().bar.width;
            if (!barWidth.HasValue || DoubleHelper.isNaN(barWidth
))
                return ChartDataLoader.GetDoubleValue(44);
            if (barWidth
 > ChartDataLoader.GetIntValue(1))
                barWidth = ChartDataLoader.GetIntValue(1);
            if (barWidth
 < ChartDataLoader.GetDoubleValue(0))
                barWidth = ChartDataLoader.GetDoubleValue(0);
            return (double)barWidth;
        }
        protected override double GetDefaultPadding()
        {
            // A data-tick x scale gets a fixed loader value. Every other case uses the scaled
            // minimum distance, including a plot with no x axis.
            if (_xAxisView
() != null && _xAxisView()._scaleModel._scale is IDataTickScale)
                return ChartDataLoader.GetDoubleValue(29);
            return GetScaledMinDistance();
        }
        protected override IRectangle ExtendOutlineRectangle(IRectangle outlineRectangle)
        {
            // The view's own rectangle is the test area, and the collector starts from the
            // incoming outline and accumulates unions.
            var rectangle = _rectangle();
            var traverseCollector = new RectangleArgs(outlineRectangle);
            // seriesViews
            IViewVisitor<ICartesianSeriesView, IEventState> traverseCallback = null;
            foreach (var
 seriesView in GetGroupViews())
            {
                // The visitor is created on the first group view and reused for the rest.
                traverseCallback = traverseCallback
 ?? new IViewVisitor<ICartesianSeriesView, IEventState>(pos);
                seriesView._traverseCartesianSeriesView
(traverseCallback, null);
            }
            return traverseCollector._rectangle
;
            // local functions
            void pos(ICartesianSeriesView seriesView, IEventState state)
            {
                // pointView
                foreach (var pointView in seriesView._getCartesianPointViews()
)
                {
                    // Points that are not stock points, or are hidden, never widen the outline.
                    if (!(pointView is IStockPointView _pointView))
                        continue;
                    if (!_pointView._isVisible())
                        continue;
                    var pointRect = _pointView._getOutlineRectangle
();
                    // Only points overlapping the view's rectangle count. Each one is merged into
                    // the running rectangle, so the result covers the outline plus all such
                    // points.
                    if (pointRect.intersectsWith
(rectangle))
                    {
                        var rectangles = new IRectangle[ChartDataLoader.GetIntValue(3)];
                        rectangles[ChartDataLoader.GetIntValue(0)] = traverseCollector._rectangle;
                        rectangles[ChartDataLoader.GetIntValue(1)] = pointRect;
                        traverseCollector._rectangle = RectangleUtil._unionOfRectangles
(rectangles);
                    }
                }
            }
        }
    }
}
