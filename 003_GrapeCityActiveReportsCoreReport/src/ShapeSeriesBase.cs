using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// One drawable run of a curve series: the point views of the run, the flattened shape points
    /// that the derived class computes from them (straight, spline, stepped …) and the segment
    /// lists between neighbouring points. Draws the shape with its stroke style and hit-tests it.
    /// </summary>
    internal abstract class ShapeSeriesBase<TSeries, TPoint> : ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery
        where TSeries : ICurveSeriesView where TPoint : ICurvePointView
    {
        protected readonly TSeries seriesCurve;
        protected readonly List<TPoint> pointViews;
        private readonly IStyle2 style;
        protected List<IPoint> shapePoints;
        protected List<List<double>> segmentXs;
        protected List<List<double>> segmentYs;

        protected ShapeSeriesBase(TSeries series, List<TPoint> points, IStyle2 style)
        {
            seriesCurve = series;
            pointViews = points;
            this.style = style;
            shapePoints = new List<IPoint>();
            segmentXs = new List<List<double>>();
            segmentYs = new List<List<double>>();
        }

        /// <summary>
        /// The name of the aspect, or null when the value has none.
        /// </summary>
        protected static string GetLineAspectName(LineAspect aspect)
        {
            return Enum.GetName(typeof(LineAspect), aspect);
        }

        /// <summary>
        /// Null for a missing view or one without both coordinates.
        /// </summary>
        protected static IPoint CreatePoint(ICurvePointView view)
        {
            if (view == null)
            {
                return null;
            }
            double? x = view._getX();
            double? y = view._getY();
            if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
            {
                return new Point2D(x.Value, y.Value);
            }
            return null;
        }

        protected static List<IPoint> CreatePoints(List<double> xs, List<double> ys)
        {
            List<IPoint> points = new List<IPoint>();
            int count = Math.Min(xs.Count, ys.Count);
            for (int i = 0; i < count; i++)
            {
                points.Add(new Point2D(xs[i], ys[i]));
            }
            return points;
        }

        protected virtual void MergeStrokeStyle(IStyle2 target, IStyle2 source)
        {
            StyleBuilder._applyStrokeStyle(target, source);
        }

        public ICurveSeriesView _getSeriesCurve()
        {
            return seriesCurve;
        }

        public IStyle2 _getStyle()
        {
            return style;
        }

        /// <summary>
        /// Strokes the shape points with the run's style under the interaction style of the pass; a
        /// closed outline (last point on the first) is drawn as a polygon, so it takes the fill too.
        /// </summary>
        public virtual void _drawCurve(IRenderSurface surface, IRenderState state)
        {
            if (shapePoints.Count == 0)
            {
                return;
            }
            surface.beginTransform();
            MergeStrokeStyle(surface, style);
            if (state != null && state._interactionStyle != null)
            {
                MergeStrokeStyle(surface, state._interactionStyle);
            }
            List<double> xs = ArrayExtensions.Map<double, IPoint>(shapePoints, point => point.X);
            List<double> ys = ArrayExtensions.Map<double, IPoint>(shapePoints, point => point.Y);
            IPoint first = shapePoints[0];
            IPoint last = shapePoints[shapePoints.Count - 1];
            if (shapePoints.Count > 2 && first.X == last.X && first.Y == last.Y)
            {
                surface.drawPolygon(xs, ys, null, null);
            }
            else
            {
                surface.drawLines(xs, ys, null, null);
            }
            surface.restoreTransform();
        }

        public virtual bool _contains(IPoint point)
        {
            return _hittest(point) >= 0;
        }

        public void _traverseSymbolPoint<TContext>(CurveSymbolVisitor<ICurvePointView, TContext> handler, TContext ctx) where TContext : IEventState
        {
            for (int i = 0; i < pointViews.Count; i++)
            {
                handler(pointViews[i], i, ctx);
                if (ctx != null && ctx._cancel)
                {
                    break;
                }
            }
        }

        public double _getPointViewsLength()
        {
            return pointViews.Count;
        }

        public List<List<double>> _getSegmentXs()
        {
            return segmentXs;
        }

        public List<List<double>> _getSegmentYs()
        {
            return segmentYs;
        }

        public double _getSegmentCount()
        {
            return Math.Min(segmentXs.Count, segmentYs.Count);
        }

        public bool _isEmpty()
        {
            return shapePoints.Count == 0;
        }

        /// <summary>
        /// The number of segments between neighbouring points.
        /// </summary>
        public double _segmentLength
        {
            get { return _getSegmentCount(); }
        }

        public double _pointsLength
        {
            get { return shapePoints.Count; }
        }

        /// <summary>
        /// The index of the segment whose line passes within half the stroke width (plus the hit
        /// padding) of the point, or -1.
        /// </summary>
        public double _hittest(IPoint point)
        {
            double? width = style != null ? style.strokeWidth : null;
            double tolerance = (width ?? 1) / 2 + GeometryUtils._getAppropriateHitestPaddingBy(width);
            int count = (int)_getSegmentCount();
            for (int segment = 0; segment < count; segment++)
            {
                List<double> xs = segmentXs[segment];
                List<double> ys = segmentYs[segment];
                int length = Math.Min(xs.Count, ys.Count);
                for (int i = 0; i < length - 1; i++)
                {
                    if (PolygonHelper.TriangleMinDistance(xs[i], ys[i], xs[i + 1], ys[i + 1], point.X, point.Y) <= tolerance)
                    {
                        return segment;
                    }
                }
            }
            return -1;
        }

        public IPoint _getShapePoint(double position)
        {
            int index = (int)position;
            return index >= 0 && index < shapePoints.Count ? shapePoints[index] : null;
        }

        public List<IPoint> _getPoints()
        {
            return shapePoints;
        }

        /// <summary>
        /// Answers the geometry query (GeometryUtils._getShapePoints) with its shape points.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            return name == "m8.i_CoreGeometry" ? this : null;
        }
    }
}
