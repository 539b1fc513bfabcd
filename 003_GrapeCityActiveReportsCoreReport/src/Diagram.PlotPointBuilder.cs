/*
 * Turns data-space x and y lists into a polyline in plot coordinates. The lists are swapped when
 * the plot swaps its axes, and each pair is then mapped through the axis scale models; pairs where
 * either axis yields null are dropped. Two axis modes place points around the group centre, using
 * the vertical value as the angle and the horizontal value as the radius. Other modes use the
 * scaled values directly. When a curve is chosen, the points are smoothed through the area shape
 * helper before the polyline is built.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class PlotPointBuilder
    {
        public static IPolygonShape _visualize(ICartesianGroupView groupView, List<double> xs, List<double> ys, bool? useCurve = default(bool?))
        {
            // Returns null for missing lists or for lists of unequal length.
            if ((((xs != null ? 0 : 1) == 0 ?(ys != null ? 0 : 1) == 0 : false) ?
                xs.Count == ys.Count : false) ==
                false)
            {
                return null;
            }
            var pointXs = new List<double>();
            List<double> pointYs = new List<double>();
            IAxisView horizontalAxis = groupView._horizontalAxisView();
            IAxisView verticalAxis = groupView._verticalAxisView();
            // Only the local references are swapped, so the caller's lists are unchanged; from
            // here on xs always feeds the horizontal axis.
            if (groupView._getCartesianPlotView()._isSwapedAxes())
            {
                {
                    List<double> swapped = xs;
                    xs = ys;
                    ys = swapped;
                }
            }
            AxisMode axisMode = groupView._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
            // Only the two axis modes matched here take the polar path, and every other mode falls
            // through to the plain mapping below.
            if (((int)axisMode == ChartDataLoader.GetIntValue(3))
                || ((int)axisMode == ChartDataLoader.GetIntValue(1)))
            {
                for (int k = 0; k < xs.Count; k++)
                {
                    double? angle = verticalAxis._scaleModel._value(ArrayExtensions.Get(ys, k));
                    double? radius = horizontalAxis._scaleModel._value(ArrayExtensions.Get(xs, k));
                    if (((angle != null ? 0 : 1) == 0) && ((radius != null ? 0 : 1) == 0))
                    {
                        ArrayExtensions.Push(pointXs, ((double)(radius)) * MathHelper.cos(((double)(angle))) + groupView.CenterX());
                        ArrayExtensions.Push(pointYs, ((double)(radius)) * MathHelper.sin(((double)(angle))) + groupView.CenterY());
                    }
                }
            }
            else
            {
                for (int n = 0, count = xs.Count; n < count; n++)
                {
                    double? x = horizontalAxis._scaleModel._value(ArrayExtensions.Get(xs, n));
                    double? y = verticalAxis._scaleModel._value(ArrayExtensions.Get(ys, n));
                    if (((x != null ? 0 : 1) == 0) && ((y != null ? 0 : 1) == 0))
                    {
                        ArrayExtensions.Push(pointXs, ((double)(x)));
                        ArrayExtensions.Push(pointYs, ((double)(y)));
                    }
                }
            }
            // A null useCurve gives straight segments. True always curves, while false curves only
            // when fewer points than a loaded limit remain after filtering.
            if ((useCurve != null ? 0 : 1) == 0)
            {
                bool curve = true;
                if ((!useCurve.Value ? 0 : 1) == 0)
                {
                    curve = pointXs.Count < ChartDataLoader.GetIntValue(39);
                }
                if ((!curve ? 0 : 1) != 0)
                {
                    return new PolylineShape(BuildCurvePoints(pointXs, pointYs), default(double?));
                }
            }
            var points = new List<IPoint>();
            for(int s = 0; s < pointXs.Count; s++)
            {
                ArrayExtensions.Push(points, new Point2D(ArrayExtensions.Get(pointXs, s), ArrayExtensions.Get(pointYs, s)));
            }
            return new PolylineShape(points, default(double?));
        }
        /// <summary>
        /// Feeds the points to AreaShapeWithCap and copies its generated coordinates, starting at a
        /// loaded index and stopping at the shorter of its two coordinate lists.
        /// </summary>
        private static List<IPoint> BuildCurvePoints(List<double> xs, List<double> ys)
        {
            var points = new List<IPoint>();
            AreaShapeWithCap segments = new AreaShapeWithCap(xs, ys, null, null);
            List<double> curveXs = segments.Xs;
            List<double> curveYs = segments.Ys;
            double count = MathHelper.smaller(curveXs.Count, curveYs.Count);
            for (int index = ChartDataLoader.GetIntValue(0); index < count; index++)
            {
                ArrayExtensions.Push(points, new Point2D(ArrayExtensions.Get(curveXs, index), ArrayExtensions.Get(curveYs, index)));
            }
            return points;
        }
    }
}
