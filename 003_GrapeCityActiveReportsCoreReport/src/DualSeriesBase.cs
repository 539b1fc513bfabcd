/*
 * Base for an area series bounded by an upper and a lower point list, giving neighbour lookup,
 * visitor traversal and lazily built pieces. Derived classes supply BuildSegments, which
 * GetSegments calls on first use and then caches. Point lookups compare by reference, not by
 * coordinates. The full outline walks the upper points forward and then the lower points backward,
 * tracing a closed ring. Every traversal stops as soon as the context reports _cancel after a
 * visit.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class DualSeriesBase<TPoint, TPiece> : IAreaSeriesTraversal, IAreaPointTraversal, IPointsTraversal where TPoint : IPosition where TPiece : IAreaPieceView
    {
        readonly IAreaSeriesShapeView seriesView;

        protected readonly List<TPoint> upperPoints;

        protected readonly List<TPoint> lowerPoints;

        /// <summary>
        /// Stays null until the first GetSegments call, and this class never clears it, so later
        /// changes to the point lists are not reflected in the pieces.
        /// </summary>
        protected List<TPiece> segmentCache;

        protected abstract List<TPiece> BuildSegments(List<TPoint> upper, List<TPoint> lower);

        public DualSeriesBase(IAreaSeriesShapeView view, List<TPoint> upper, List<TPoint> lower)
        {
            seriesView = view;
            lowerPoints = lower;
            upperPoints = upper;
            segmentCache = null;
        }

        public IAreaSeriesShapeView _getSeriesView()
        {
            return seriesView;
        }

        /// <summary>
        /// Searches the upper list first for the first reference match. With loop set, index 0 of 4
        /// points wraps to (0 + 4 - 1) % 4 = 3. Without loop, a match at index 0 falls through to
        /// the lower list. A point found in neither list yields null.
        /// </summary>
        public IPosition _getPrePoint(IPosition point, bool loop)
        {
            double upperIndex = IndexOfFirst(point, upperPoints);

            if (upperIndex > -1)
            {
                if (loop == true)
                    return ArrayExtensions.Get(upperPoints, (upperIndex + upperPoints.Count - 1) % upperPoints.Count);
                if (upperIndex > 0) 
                    return ArrayExtensions.Get(upperPoints, upperIndex - 1);
            }

            double lowerIndex = IndexOfFirst(point, lowerPoints);

            if (lowerIndex > -1)
            {
                if (loop == true)
                    return ArrayExtensions.Get(lowerPoints, (lowerIndex + lowerPoints.Count - 1) % lowerPoints.Count);
                if (lowerIndex > 0)
                    return ArrayExtensions.Get(lowerPoints, lowerIndex - 1);
            }

            return null;
        }

        /// <summary>
        /// Mirrors _getPrePoint but takes the last matching index. With loop set, the last index 3
        /// of 4 points wraps to (3 + 1) % 4 = 0.
        /// </summary>
        public IPosition _getNextPoint(IPosition point, bool loop)
        {
            double upperIndex = IndexOfLast(point, upperPoints);
            if (upperIndex > -1)
            {
                if (loop == true)
                    return ArrayExtensions.Get(upperPoints, (upperIndex + 1) % upperPoints.Count);
                if (upperIndex < upperPoints.Count - 1)
                    return ArrayExtensions.Get(upperPoints, upperIndex + 1);
            }

            double lowerIndex = IndexOfLast(point, lowerPoints);
            if (lowerIndex > -1)
            {
                if (loop == true)
                    return ArrayExtensions.Get(lowerPoints, (lowerIndex + 1) % lowerPoints.Count);
                if (lowerIndex < lowerPoints.Count - 1)
                    return ArrayExtensions.Get(lowerPoints, lowerIndex + 1);
            }

            return null;
        }

        /// <summary>
        /// The cancel flag is read only after the visitor returns, so the piece that sets it is
        /// still visited; a null context never stops the loop.
        /// </summary>
        public void _traverseAreaPiece<TContext>(AreaPieceVisitor<IAreaPieceView, TContext> visitor, TContext context)
        where TContext : IEventState
        {
            List<TPiece> pieces = GetSegments();

            for (var index = 0; index < pieces.Count; index++)
            {
                visitor(pieces[index], index, context);
                if (context != null)
                {
                    if (context._cancel == true)
                        break;
                }
            }
        }

        public void _traverseUpperPoint<TContext>(PositionedVisitor<IPosition, TContext> visitor, TContext context)
        where TContext : IEventState
        {
            for (var index = 0; index < upperPoints.Count; index++)
            {
                visitor(upperPoints[index], index, context);
                if (context != null)
                {
                    if (context._cancel == true)
                        break;
                }
            }
        }

        public double _getUpperPointsLength()
        {
            return upperPoints.Count;
        }

        public void _traverseLowerPoint<TContext>(PositionedVisitor<IPosition, TContext> visitor, TContext context)
        where TContext : IEventState
        {
            for (var index = 0; index < lowerPoints.Count; index++)
            {
                visitor(lowerPoints[index], index, context);
                if (context != null)
                {
                    if (context._cancel == true)
                        break;
                }
            }
        }

        public double _getLowerPointsLength()
        {
            return lowerPoints.Count;
        }

        public void _traversePoint<TContext>(PositionedVisitor<IPosition, TContext> visitor, TContext context)
        where TContext : IEventState
        {

            // Example: upper [A, B] and lower [C, D] are visited as A, B, D, C, and the indices
            // passed to the visitor run over this combined order.
            var allPoints = ArrayExtensions.concat(upperPoints, ArrayExtensions.reverse(ArrayExtensions.slice(lowerPoints)));

            for (var index = 0; index < allPoints.Count; index++)
            {
                visitor(allPoints[index], index, context);
                if (context != null)
                {
                    if (context._cancel == true)
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the same combined list only to count it, so the result equals the upper count
        /// plus the lower count.
        /// </summary>
        public double _getPointsLength()
        {
            return ArrayExtensions.concat(upperPoints, ArrayExtensions.reverse(ArrayExtensions.slice(lowerPoints))).Count;
        }

        protected List<TPiece> GetSegments()
        {
            if (segmentCache == null)
                segmentCache = BuildSegments(upperPoints, lowerPoints);

            return segmentCache;
        }

        /// <summary>
        /// Returns -1 as a double when the point is absent; callers test for greater than -1.
        /// </summary>
        double IndexOfFirst(IPosition point, List<TPoint> points)
        {
            for (var index = 0; index < points.Count; index++)
            {
                if (IsSamePoint(point, points[index]))
                    return index;
            }

            return -1;
        }

        double IndexOfLast(IPosition point, List<TPoint> points)
        {
            for (var index = points.Count - 1; index >= 0; index--)
            {
                if (IsSamePoint(point, points[index]))
                    return index;
            }

            return -1;
        }

        /// <summary>
        /// Reference equality, so two distinct points with equal coordinates never match.
        /// </summary>
        bool IsSamePoint(IPosition first, IPosition second)
        {
            return (object)first == (object)second;
        }
    }
}
