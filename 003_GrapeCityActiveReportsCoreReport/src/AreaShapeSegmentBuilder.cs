/*
 * Turns a list of positioned points into a segment provider for one edge of an area shape. A
 * nested collector drops points that have a missing or NaN coordinate. Optional start and end
 * points are then added at the two ends unless they already match the first or last kept point.
 * The result carries an interpolation name chosen from the line aspect and the flag passed at
 * construction. An empty input list yields an empty polyline instead.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AreaShapeSegmentBuilder : IAreaShapeLineBuilder
    {
        readonly LineAspect lineAspect;
        
        readonly bool segmentFlag;

        public AreaShapeSegmentBuilder(LineAspect aspect, bool flag)
        {
            lineAspect = aspect;
            segmentFlag = flag;
        }

        public ISegmentsProvider _buildAreaShapeSegmentedLine<TLocation>(IAreaPieceView piece, List<TLocation> points, IPoint start, IPoint end) where TLocation : IPosition
        {
            double countDiff;
            var collector = new SegmentCollector<TLocation>();
            collector.XValues = new List<double>();
            // With no input points, start and end are ignored and YValues is never assigned; an
            // empty PolylineSegments is returned at once.
            if (points.Count <= 0)
            {
                var xSegments = new List<List<double>>();

                var ySegments = new List<List<double>>();

                return new PolylineSegments(xSegments, ySegments);
            }

            collector.YValues = new List<double>();
            points.ForEach(collector.CollectPoint);
            // CollectPoint always pushes x and y together, so both counts are equal and countDiff
            // is simply the number of kept points; when it is zero, start and end are added
            // without any comparison.
            countDiff = MathHelper.smaller(collector.XValues.Count, collector.YValues.Count);
            // Example: kept x values [1, 2] and y values [5, 6] with start (1, 0); the y values
            // differ, so (1, 0) is put in front.
            if (start != null && (countDiff <= 0 || countDiff > 0 && (start.X != ArrayExtensions.Get(collector.XValues, 0) || start.Y != ArrayExtensions.Get(collector.YValues, 0))))
            {
                ArrayExtensions.unshift(collector.XValues, new[] { start.X });
                ArrayExtensions.unshift(collector.YValues, new[] { start.Y });
            }


            // The last entry is compared after any prepend, so with one kept point equal to start,
            // an end equal to that point is not pushed.
            if (end != null && (countDiff <= 0 || countDiff > 0 && (end.X != ArrayExtensions.Get(collector.XValues, collector.XValues.Count - 1) || end.Y != ArrayExtensions.Get(collector.YValues, collector.YValues.Count - 1))))
            {
                ArrayExtensions.Push(collector.XValues, new[] { end.X });
                ArrayExtensions.Push(collector.YValues, new[] { end.Y });
            }

            return new SeriesSegments(collector.XValues, collector.YValues, GetInterpolation(lineAspect), segmentFlag);
        }

        /// <summary>
        /// Polyline maps to "linear" and Spline to "monotone"; any other aspect falls back to
        /// "stepafter".
        /// </summary>
        string GetInterpolation(LineAspect aspect)
        {
            if (aspect == LineAspect.Polyline) return "linear";
            if (aspect == LineAspect.Spline) return "monotone";
            return "stepafter";

        }

        sealed class SegmentCollector<TPoint> where TPoint : IPosition
        {
            public List<double> XValues;

            public List<double> YValues;

            public SegmentCollector()
            {
            }

            /// <summary>
            /// A point is kept only when both coordinates are present and neither is NaN.
            /// </summary>
            internal void CollectPoint(TPoint point)
            {
                double? x = point._getX();

                double? y = point._getY();

                if (x.HasValue && y.HasValue && !double.IsNaN(x.Value) && !double.IsNaN(y.Value))
                {
                    ArrayExtensions.Push(XValues, new[] { x.Value });
                    ArrayExtensions.Push(YValues, new[] { y.Value });
                }
            }
        }
    }
}
