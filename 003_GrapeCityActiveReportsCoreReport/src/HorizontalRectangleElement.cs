/*
 * Rectangle element with horizontal orientation. Its line tracker is a vertical segment at x =
 * baseValue that spans the shape from top to bottom. Other tracker types go to RectangleElement,
 * which handles only bands.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.CoreLayout;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class HorizontalRectangleElement : RectangleElement
    {
        public override Orientation _orientation
        {
            get
            {
                return Orientation.Horizontal;
            }
        }

        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public HorizontalRectangleElement(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, RotatedShape shape, double baseValue) : base(value, parent, pointViews, shape, baseValue)
        {
        }

        protected override IHitTracker BuildTracker(ITracker tracker)
        {
            var _layoutLocationRectangle = shape as RotatedShape;
            // Non-line trackers go to the base class, so band trackers still get a rectangle
            // region.
            if (tracker.type != TrackerType.Line)
                return base.BuildTracker(tracker);
            Rectangle rect = new Rectangle(_layoutLocationRectangle.leftTop.x, _layoutLocationRectangle.leftTop.y, _layoutLocationRectangle.Size.width, _layoutLocationRectangle.Size.height);
            // Example: with leftTop (10, 20), height 50 and baseValue 35, the segment runs from
            // (35, 20) to (35, rect.bottom), that is (35, 70).
            Point2D _start = new Point2D(baseValue, rect.Top);
            Point2D _end = new Point2D(baseValue, rect.bottom);
            return new LineShape2(tracker, _start, _end, rect);
        }
    }
}
