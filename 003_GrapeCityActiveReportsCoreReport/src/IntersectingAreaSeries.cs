/*
 * Area series that splits the region between its upper and lower boundaries into pieces where the
 * two boundaries cross. Crossings are searched only when some lower point reports a negative
 * range; otherwise the whole series becomes a single piece. Each piece is built by the injected
 * factory from the raw points gathered since the previous crossing, with the previous and current
 * crossings passed as start and end. The base class caches the list this produces.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IntersectingAreaSeries<TPoint, TPiece> : DualSeriesBase<TPoint, TPiece>, IAreaSeries, IAreaSeriesTraversal, IAreaPointTraversal, IPointsTraversal where TPoint : IPosition where TPiece : IAreaPieceView
    {
        readonly AreaSegmentBuilder<IAreaSeries, TPoint, TPiece> segmentFactory;
        public IntersectingAreaSeries(IAreaSeriesShapeView view, List<TPoint> upper, List<TPoint> lower, AreaSegmentBuilder<IAreaSeries, TPoint, TPiece> factory) : base(view, upper, lower)
        {
            segmentFactory = factory;
        }
        protected override List<TPiece> BuildSegments(List<TPoint> upper, List<TPoint> lower)
        {
            double upperStart = 0;
            double lowerStart = 0;
            IPoint previousCross = null;
            var segments = new List<TPiece>();
            // Coordinates are turned into Point2D values, and the filter drops points whose x or y
            // is missing or NaN, so crossing tests run on valid positions only.
            var upperPath = ArrayExtensions.filter(ArrayExtensions.Map<IPoint, TPoint>(upper, ToUpperPoint), point => point != null);
            var lowerPath = ArrayExtensions.filter(ArrayExtensions.Map<IPoint, TPoint>(lower, ToLowerPoint), point => point != null);
            if (ArrayExtensions.AnyMatch(lower, point => point is IPointWithRange && ((IPointWithRange)point)._hasNegativeRange))
            {
                // Every upper edge is tested against every lower edge, so the work grows with the
                // product of the two point counts.
                for (var upperIndex = 0; upperIndex < upper.Count - 1; upperIndex += 1)
                {
                    for (var lowerIndex = 0; lowerIndex < lower.Count - 1; lowerIndex += 1)
                    {
                        var upperFrom = ArrayExtensions.Get(upperPath, upperIndex);

                        var upperTo = ArrayExtensions.Get(upperPath, upperIndex + 1);

                        var lowerFrom = ArrayExtensions.Get(lowerPath, lowerIndex);

                        var lowerTo = ArrayExtensions.Get(lowerPath, lowerIndex + 1);

                        var cross = GeometryUtil._getCrossPoint(upperFrom, upperTo, lowerFrom, lowerTo);

                        // A crossing equal to the start of either edge is skipped, so a crossing
                        // at a shared vertex is not counted again by the edge that begins there.
                        if (cross != null && !cross.equalsWith(upperFrom) && !cross.equalsWith(lowerFrom))
                        {
                            var upperPiece = new List<TPoint>();

                            var lowerPiece = new List<TPoint>();

                            // Example: with upperStart 0 and a crossing on upper edge 2 to 3, the
                            // piece takes raw points 0, 1 and 2, and the next piece starts at
                            // point 3.
                            for (double position = upperStart; position <= upperIndex; position += 1)
                            {
                                ArrayExtensions.Push(upperPiece, new[] { ArrayExtensions.Get(upper, position) });
                            }

                            for (double position = lowerStart; position <= lowerIndex; position += 1)
                            {
                                ArrayExtensions.Push(lowerPiece, new[] { ArrayExtensions.Get(lower, position) });
                            }

                            var segment = InvokeSegmentFactory(this, upperPiece, lowerPiece, previousCross, cross);

                            ArrayExtensions.Push(segments, new[] { segment });

                            upperStart = upperIndex + 1;

                            lowerStart = lowerIndex + 1;

                            previousCross = cross;
                        }
                    }
                }
            }

            var remainingUpper = new List<TPoint>();

            var remainingLower = new List<TPoint>();

            // Points after the last crossing form the final piece; with no crossing, both whole
            // lists are used with null start and end.
            for (double position = upperStart; position < upper.Count; position += 1)
            {
                ArrayExtensions.Push(remainingUpper, new[] { ArrayExtensions.Get(upper, position) });
            }

            for (double position = lowerStart; position <= lower.Count - 1; position += 1)
            {
                ArrayExtensions.Push(remainingLower, new[] { ArrayExtensions.Get(lower, position) });
            }

            var lastSegment = InvokeSegmentFactory(this, remainingUpper, remainingLower, previousCross, null);

            ArrayExtensions.Push(segments, new[] { lastSegment });
            return segments;


        }

        /// <summary>
        /// For the first piece start is null, and for the last piece end is null.
        /// </summary>
        protected TPiece InvokeSegmentFactory(IAreaSeries series, List<TPoint> upper, List<TPoint> lower, IPoint start, IPoint end)
        { 
            return segmentFactory(series, upper, lower, start, end);
        }

        /// <summary>
        /// Returns null when either coordinate is missing or NaN, which the filters above rely on
        /// to drop the point.
        /// </summary>
        IPoint ToPoint(IPosition position)
        {
            Nullable<double> x = position._getX();
            Nullable<double> y = position._getY();

            if (x.HasValue && y.HasValue && !double.IsNaN(x.Value) && !double.IsNaN(y.Value))
            {
                return new Point2D((double)x.Value, (double)y.Value);
            }

            return null;
        }

        IPoint ToUpperPoint(TPoint point)
        {
            return ToPoint(point);
        }

        IPoint ToLowerPoint(TPoint point)
        {
            return ToPoint(point);
        }
    }
}
