/*
 * Holds a series' shape view and its points. The derived class builds the curve segments from
 * those points, once, on first request, and the result is cached. A neighbour lookup finds a point
 * by reference and steps one index, and the direction flag reverses that step. The segment and
 * point traversals call the visitor in index order and stop once the context asks to cancel.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A connected run of points of a curve series, split into curve segments by the derived class
    /// (built once, when first asked for). Gives each segment its neighbouring points and visits
    /// the segments and points in order.
    /// </summary>
    internal abstract class CurveSeriesBase<TView, TPoint, TSegment> : ChartSegment, ICurveSeriesView, IPointsTraversal
        where TView : ICurveSeriesShapeView where TPoint : ICurvePointView where TSegment : ICurveSegmentView
    {
        private readonly TView view;
        private readonly List<TPoint> points;
        /// <summary>
        /// Null until GetSegments first builds it; that list is then reused on every later call.
        /// </summary>
        private List<TSegment> segments;

        protected CurveSeriesBase(TView view, List<TPoint> points)
        {
            this.view = view;
            this.points = points;
        }

        protected abstract List<TSegment> BuildCurveSegments(List<TPoint> points);

        private List<TSegment> GetSegments()
        {
            if (segments == null)
            {
                segments = BuildCurveSegments(points);
            }
            return segments;
        }

        public ICurveSeriesShapeView _getSeriesShapeView()
        {
            return view;
        }

        public ICurvePointView _getPrePoint(ICurvePointView point, bool isForwardDirection)
        {
            return GetNeighbour(point, isForwardDirection ? -1 : 1);
        }

        public ICurvePointView _getNextPoint(ICurvePointView point, bool isForwardDirection)
        {
            return GetNeighbour(point, isForwardDirection ? 1 : -1);
        }

        private ICurvePointView GetNeighbour(ICurvePointView point, int step)
        {
            // Matches by reference, not by equality, so a point that equals another but is a
            // different object gives -1 and thus null.
            int index = points.FindIndex(item => (object)item == (object)point);
            // Example: with 3 points, index 2 and step +1 gives 3, past the end, so the result is
            // null; index 0 and step -1 is null as well.
            if (index < 0 || index + step < 0 || index + step >= points.Count)
            {
                return null;
            }
            return points[index + step];
        }

        public void _traverseCurveSegment<TContext>(CurveSegmentVisitor<ICurveSegmentView, TContext> handler, TContext ctx) where TContext : IEventState
        {
            List<TSegment> list = GetSegments();
            for (int i = 0; i < list.Count; i++)
            {
                handler(list[i], i, ctx);
                // The flag is checked after the handler runs, so the segment that sets it is still
                // visited. A null context never cancels.
                if (ctx != null && ctx._cancel)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the segment count as a double, building the segments first if they have not been
        /// built yet.
        /// </summary>
        public double _getSeriesCurveSegmentLength()
        {
            return GetSegments().Count;
        }

        public void _traversePoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx) where TContext : IEventState
        {
            for (int i = 0; i < points.Count; i++)
            {
                callback(points[i], i, ctx);
                if (ctx != null && ctx._cancel)
                {
                    break;
                }
            }
        }

        public double _getPointsLength()
        {
            return points.Count;
        }
    }
}
