/*
 * Element laid out as a rotated rectangle that supports only band trackers. It copies the shape's
 * top-left corner and size into a Rectangle and returns a rectangle region over it. Line trackers
 * are handled by the horizontal and vertical subclasses before they call this method.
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
    class RectangleElement : ChartElement5
    {
        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public RectangleElement(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, RotatedShape shape, double baseValue) : base(value, parent, pointViews, shape, baseValue)
        {
        }

        protected override IHitTracker BuildTracker(ITracker tracker)
        {
            var _layoutLocationRectangle = shape as RotatedShape;
            // Every non-band type, line included, returns null here.
            if (tracker.type != TrackerType.Band)
                return null;
            // The tracker rectangle is built only from leftTop and Size.
            Rectangle rect = new Rectangle(_layoutLocationRectangle.leftTop.x, _layoutLocationRectangle.leftTop.y, _layoutLocationRectangle.Size.width, _layoutLocationRectangle.Size.height);
            Point2D _locationTopLeft = new Point2D(rect.Left, rect.Top);
            RegionSize _size = new RegionSize(rect.width, rect.height);
            return new RectangleShape(tracker, _locationTopLeft, _size, rect);
        }
    }
}
