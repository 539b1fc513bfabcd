/*
 * Builds hit trackers for a sector-shaped axis element. The base class calls BuildTracker once for
 * each tracker definition. This override turns a band tracker into a donut region built from a
 * copy of the sector, and a line tracker into an arc shape built from the sector's geometry and
 * the base value.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.I;
using GrapeCity.DataVisualization.Chart.CoreLayout;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ArcElement : CircularElement
    {
        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public ArcElement(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, SectorShape shape, double baseValue) : base(value, parent, pointViews, shape, baseValue)
        {
        }

        protected override IHitTracker BuildTracker(ITracker tracker)
        {
            var _pieShape = shape as SectorShape;
            switch (tracker.type)
            {
                case (TrackerType.Band):
                    {
                        // The donut gets a clone as its own tracker shape, while the live sector
                        // is passed separately as its third argument.
                        var _trackerShape = _pieShape.clone() as SectorShape;
                        return new DonutShape(tracker, _trackerShape, _pieShape);
                    }
                case (TrackerType.Line):
                    // The arc takes the sector's centre, start angle and sweep angle, plus
                    // baseValue, so it sits on the same circle and span as the element.
                    return new ArcShape4(tracker, _pieShape.center.x, _pieShape.center.y, baseValue, _pieShape.startAngle, _pieShape.sweepAngle, _pieShape);
                // Any other tracker type yields null, and _tracker in ChartElement5 leaves null
                // results out of its list.
                default:
                    return null;
            }
        }
    }
}
