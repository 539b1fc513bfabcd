/*
 * Sector element for a radial layout. A band tracker becomes a donut region built from a copy of
 * the sector. A line tracker becomes a straight segment along the ray at angle baseValue, running
 * from the inner radius to the outer radius. Other tracker types return null.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.I;
using GrapeCity.DataVisualization.Chart.CoreLayout;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class RadialElement : CircularElement
    {
        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public RadialElement(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, SectorShape shape, double baseValue) : base(value, parent, pointViews, shape, baseValue)
        {
        }

        protected override IHitTracker BuildTracker(ITracker tracker)
        {
            var _pieShape = shape as SectorShape;
            switch (tracker.type)
            {
                case (TrackerType.Band):
                    {
                        // The tracker gets a clone of the shape, while the live sector is passed
                        // separately as the donut's third argument.
                        var _trackerShape = shape.clone() as SectorShape;
                        return new DonutShape(tracker, _trackerShape, _pieShape);
                    }

                case (TrackerType.Line):
                    {
                        // Both ends are computed from the same angle, so the segment lies along
                        // one ray from the centre.
                        IPoint _innerPoint = _pieInnerOrOuter(_pieShape.innerRadius);
                        IPoint _outerPoint = _pieInnerOrOuter(_pieShape.radius);
                        return new SegmentShape(tracker, _innerPoint, _outerPoint, _pieShape);
                    }
            }
            return null;
        }

        private IPoint _pieInnerOrOuter(double radius)
        {
            var _pieShape = shape as SectorShape;
            // The angle is baseValue minus π/2. Example: baseValue π/2 gives _angle 0 and the
            // point (center.x, center.y − radius); baseValue π gives _angle π/2 and the point
            // (center.x + radius, center.y).
            double _angle = baseValue - Math.PI * 90 / 180;
            double _x = _pieShape.center.x + Math.Sin(_angle) * radius;
            double _y = _pieShape.center.y - Math.Cos(_angle) * radius;
            return new Point2D(_x, _y);
        }
    }
}
