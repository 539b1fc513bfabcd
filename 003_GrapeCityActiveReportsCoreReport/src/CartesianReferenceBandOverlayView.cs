/*
 * Builds and draws a reference band as a filled polygon shaped like a ring segment around the
 * chart's centre. LayoutContent maps the band's start and end, and the other axis's minimum and
 * maximum, through the axis scale models. From the band's axis option and whether the axes are
 * swapped, it decides which pair are radii and which are angles, then hands them to GetBandPoints.
 * GetBandPoints walks the vertical axis ticks to place vertices between the two angles and returns
 * the inner and outer edges as one closed outline. The result is kept in pointXs and pointYs,
 * which RenderContent reads, so layout has to fill them before rendering.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Def;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianReferenceBandOverlayView : ReferenceBandOverlayViewBase
    {
        /// <summary>
        /// X and Y coordinates of the polygon outline, set together by LayoutContent and read by
        /// RenderContent; every vertex is added to both lists, so their lengths match.
        /// </summary>
        protected List<double> pointXs;
        protected List<double> pointYs;

        public CartesianReferenceBandOverlayView(
            IReferenceBandOverlay overlay,
            GroupView groupView)
            : base(overlay, groupView)
        {
        }

        /// <summary>
        /// create reference band path
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="state">render state</param>
        protected override void LayoutContent(IRenderSurface context, IRenderState state)
        {
            double _start = _cartesianReferenceBandOverlayView()._start();
            double _end = _cartesianReferenceBandOverlayView().End();

            // A NaN start or end ends layout here, before pointXs and pointYs are touched.
            if (double.IsNaN(_start) || double.IsNaN(_end))
            {
                return;
            }

            // Starts empty, so if any scale lookup below returns null the band is left with no
            // vertices.
            IPointSeries points = new PointSeries2(new List<double>(), new List<double>());

            var _groupView = ChartHost._getCartesianGroupView();
            var _option = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption();

            var _horizontalAxisView = _groupView._horizontalAxisView();
            var _verticalAxisView = _groupView._verticalAxisView();

            // In all four branches the radii (the first two GetBandPoints arguments) come from the
            // horizontal axis scale and the angles (the last two) from the vertical axis scale.
            // The branches only decide whether the band's own start and end become the radii or
            // the angles, with the other axis's minimum and maximum filling the remaining pair.
            if (_option.axis == GrapeCity.DataVisualization.Options.AxisType.horizontal)
            {
                if (_isSwapedAxes())
                {
                    var _startCoordinates = _verticalAxisView._scaleModel._value(_start);
                    var _endCoordinates = _verticalAxisView._scaleModel._value(_end);
                    var _minimum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._minimum);
                    var _maximum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._maximum);

                    if (_startCoordinates != null && _endCoordinates != null && _minimum != null && _maximum != null)
                    {
                        var startX = _startCoordinates.Value;
                        var endX = _endCoordinates.Value;
                        var _max = _maximum.Value;
                        var _min = _minimum.Value;

                        // Band start and end become the angles here, and the whole horizontal
                        // range becomes the radii.
                        points = GetBandPoints(_max, _min, startX, endX, _verticalAxisView._scaleModel._getReversed());
                    }
                }
                else
                {
                    var _startCoordinates = _horizontalAxisView._scaleModel._value(_start);
                    var _endCoordinates = _horizontalAxisView._scaleModel._value(_end);
                    var _minimum = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._minimum);
                    var _maximum = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._maximum);

                    if (_startCoordinates != null && _endCoordinates != null && _minimum != null && _maximum != null)
                    {
                        var startX = _startCoordinates.Value;
                        var endX = _endCoordinates.Value;
                        var _max = _maximum.Value;
                        var _min = _minimum.Value;

                        // Here the band start and end become the two radii and the angle span
                        // covers the whole vertical scale; GetBandPoints swaps the radii if end
                        // maps below start.
                        points = GetBandPoints(endX, startX, _min, _max, _verticalAxisView._scaleModel._getReversed());
                    }
                }
            }
            else
            {
                if (_isSwapedAxes())
                {
                    var _startCoordinates = _horizontalAxisView._scaleModel._value(_start);
                    var _endCoordinates = _horizontalAxisView._scaleModel._value(_end);
                    var _minimum = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._minimum);
                    var _maximum = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._maximum);

                    if (_startCoordinates != null && _endCoordinates != null && _minimum != null && _maximum != null)
                    {
                        var startY = _startCoordinates.Value;
                        var endY = _endCoordinates.Value;
                        var _max = _maximum.Value;
                        var _min = _minimum.Value;

                        points = GetBandPoints(endY, startY, _min, _max, _verticalAxisView._scaleModel._getReversed());
                    }
                }
                else
                {
                    var _startCoordinates = _verticalAxisView._scaleModel._value(_start);
                    var _endCoordinates = _verticalAxisView._scaleModel._value(_end);

                    var _minimum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._minimum);
                    var _maximum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._maximum);

                    if (_startCoordinates != null && _endCoordinates != null && _minimum != null && _maximum != null)
                    {
                        var startX = _startCoordinates.Value;
                        var endX = _endCoordinates.Value;
                        var _max = _maximum.Value;
                        var _min = _minimum.Value;

                        points = GetBandPoints(_max, _min, startX, endX, _verticalAxisView._scaleModel._getReversed());
                    }
                }
            }

            // These are empty lists when a lookup failed or GetBandPoints rejected the range;
            // RenderContent then passes empty lists to drawPolygon.
            pointXs = points.Xs;
            pointYs = points.Ys;
        }

        /// <summary>
        /// create circle band points
        /// </summary>
        /// <param name="oR">outer radius of circle</param>
        /// <param name="iR">inner radius of circle</param>
        /// <param name="s">start value</param>
        /// <param name="e">end value</param>
        /// <param name="re">is radial axis reverse</param>
        /// <returns></returns>
        private IPointSeries GetBandPoints(double oR, double iR, double s, double e, bool re)
        {
            var _groupView = ChartHost._getCartesianGroupView();

            // Angles must arrive in the scale's direction: with a reversed axis s must be at least
            // e, otherwise at most e, and a pair in the wrong order yields an empty series. After
            // the swap in the reversed case, s <= e holds for the rest of the method.
            if (re)
            {
                if (s < e)
                {
                    return new PointSeries2(new List<double>(), new List<double>());
                }

                (s, e) = (e, s);
            }
            else if (s > e)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            // Radii may come in either order; after this swap oR is the larger one.
            if (oR < iR)
            {
                (oR, iR) = (iR, oR);
            }

            var _points = new PointSeries2(new List<double>(), new List<double>());

            var _radialAxisView = _groupView._verticalAxisView();
            var iAngles = new List<double>();
            var _ticks = ArrayExtensions.slice(_radialAxisView._scaleModel._ticks());
            var _angle = _groupView._horizontalAxisView() as IRadialAxisLayout;
            // gOA and gEA bound the horizontal axis view's angular range: its start angle and that
            // angle plus its sweep.
            var gOA = _angle._startAngle();
            var gEA = gOA + _angle._sweep;

            // firstIndex ends as the last tick whose angle is at or before s, startIndex as the
            // first tick past s, endIndex as the last tick strictly before e, and lastIndex as the
            // first tick at or past e, or the final tick if there is none.
            double firstIndex = 0;
            double? startIndex = null;
            double? endIndex = null;

            double lastIndex = _ticks.Count - 1;

            // For a reversed axis the tick order is reversed before the scan, in step with the
            // swap of s and e above.
            if (re)
            {
                ArrayExtensions.reverse(_ticks);
            }

            // Example: tick angles 0.2, 0.6, 1.0, 1.4 with s = 0.5 and e = 1.2 give firstIndex 0,
            // startIndex 1, iAngles [0.6, 1.0], endIndex 2 and lastIndex 3.
            for (double i = 0; i < _ticks.Count; i++)
            {
                var tick = ArrayExtensions.Get(_ticks, i);
                var val = _radialAxisView._scaleModel._value(tick);
                var angle = val.Value;

                if (angle > s)
                {
                    if (startIndex == null)
                    {
                        startIndex = i;
                    }

                    if (angle >= e)
                    {
                        if (endIndex == null)
                        {
                            // Reached only when the first tick past s is already at or past e, so
                            // no tick lies inside the band; endIndex is then one before
                            // startIndex, which is -1 when that tick is the first one.
                            endIndex = i - 1;
                        }

                        lastIndex = i;
                        break;
                    }

                    endIndex = i;
                    ArrayExtensions.Push(iAngles, new[] { angle });
                }
                else
                {
                    firstIndex = i;
                }
            }

            // No tick lies past s, or the first one already reaches e, so the result is empty.
            // endIndex is set in the same iteration as startIndex, so it cannot be null here
            // unless startIndex is too.
            if (startIndex == null || endIndex < 0)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            var cx = _groupView.CenterX();
            var cy = _groupView.CenterY();

            // A negative inner radius is clamped to 0, and oR is kept no smaller than it.
            iR = iR > 0 ? iR : 0;
            oR = Math.Max(oR, iR);

            // The straight edge at s is added only when s lies within the axis's angular range;
            // otherwise the outline begins at the first tick inside the band.
            if (s >= gOA)
            {
                var gPA1 = ArrayExtensions.Get(_ticks, firstIndex);

                // 確保左斜線不會超出刻度範圍
                if (startIndex == 0)
                {
                    gPA1 = _radialAxisView._scaleModel._minimum.Value;
                }

                var _prevAngle = _radialAxisView._scaleModel._value(gPA1).Value;
                var _startAngle = _radialAxisView._scaleModel._value(ArrayExtensions.Get(_ticks, startIndex)).Value;
                var _t = _startAngle - _prevAngle;
                // g_o scales the radius of the two edge vertices. It uses the angle gap _t between
                // the tick at or before s (or the scale minimum) and the first tick past s, and
                // the offset of s from that tick. Example: _t = 1.6 and _startAngle - s = 0.1 give
                // cos(0.1) / cos(0), about 0.995.
                var g_o = Math.Cos(_t / 16) / Math.Cos(Math.Abs(_startAngle - s - _t / 16));

                var a_x1 = Math.Cos(s) * g_o * oR + cx;
                var a_y1 = Math.Sin(s) * g_o * oR + cy;
                var a_x2 = Math.Cos(s) * g_o * iR + cx;
                var a_y2 = Math.Sin(s) * g_o * iR + cy;

                // Outer vertices are appended and inner ones prepended. The finished lists
                // therefore run along the inner edge from e back to s, then along the outer edge
                // from s to e, forming one closed outline.
                ArrayExtensions.Push(_points.Xs, new[] { a_x1 });
                ArrayExtensions.Push(_points.Ys, new[] { a_y1 });
                ArrayExtensions.unshift(_points.Xs, new[] { a_x2 });
                ArrayExtensions.unshift(_points.Ys, new[] { a_y2 });
            }

            // Adds one outer and one inner vertex for each tick angle strictly inside the band, at
            // the plain radii without the g_o factor used on the two end edges.
            for (int i = 0; i < iAngles.Count; i++)
            {
                var iA = ArrayExtensions.Get(iAngles, i);

                var ioR = oR;
                var a_x3 = Math.Cos(iA) * ioR + cx;
                var a_y3 = Math.Sin(iA) * ioR + cy;

                var iiR = iR;
                var a_x4 = Math.Cos(iA) * iiR + cx;
                var a_y4 = Math.Sin(iA) * iiR + cy;

                ArrayExtensions.Push(_points.Xs, new[] { a_x3 });
                ArrayExtensions.Push(_points.Ys, new[] { a_y3 });
                ArrayExtensions.unshift(_points.Xs, new[] { a_x4 });
                ArrayExtensions.unshift(_points.Ys, new[] { a_y4 });
            }

            // Mirrors the s edge and is added only when e is within the angular range. It uses the
            // gap to the first tick at or past e, or the scale maximum when the last tick inside
            // the band is the final tick, where that gap would otherwise be 0.
            if (e <= gEA)
            {
                var _t1 = ArrayExtensions.Get(_ticks, lastIndex);

                // 確保右斜線不會超出刻度範圍
                if (endIndex == _ticks.Count - 1)
                {
                    _t1 = _radialAxisView._scaleModel._maximum.Value;
                }

                var _nextAngle = _radialAxisView._scaleModel._value(_t1).Value;
                var _endAngle = _radialAxisView._scaleModel._value(ArrayExtensions.Get(_ticks, endIndex)).Value;
                var _t = _endAngle - _nextAngle;
                var g_o = Math.Cos(_t / 16) / Math.Cos(Math.Abs(_endAngle - e - _t / 16));

                var _x1 = Math.Cos(e) * g_o * oR + cx;
                var _y1 = Math.Sin(e) * g_o * oR + cy;
                var _x2 = Math.Cos(e) * g_o * iR + cx;
                var _y2 = Math.Sin(e) * g_o * iR + cy;

                ArrayExtensions.Push(_points.Xs, new[] { _x1 });
                ArrayExtensions.Push(_points.Ys, new[] { _y1 });
                ArrayExtensions.unshift(_points.Xs, new[] { _x2 });
                ArrayExtensions.unshift(_points.Ys, new[] { _y2 });
            }

            return _points;
        }

        /// <summary>
        /// draw reference band
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="state">render state</param>
        protected override void RenderContent(IRenderSurface context, IRenderState state)
        {
            context.beginTransform();

            var fillOpacity = GetFillOpacity();
            var fill = GetFillColor();
            var strokeOpacity = GetStrokeOpacity();
            var stroke = GetStrokeColor();
            var strokeWidth = GetStrokeWidth();
            var strokeDasharray = GetStrokeDasharray();

            // A null style value leaves the surface's current setting as it is.
            if (fillOpacity != null)
            {
                context.fillOpacity = fillOpacity;
            }

            if (fill != null)
            {
                context.Fill = fill;
            }

            if (strokeOpacity != null)
            {
                context.strokeOpacity = strokeOpacity;
            }

            if (stroke != null)
            {
                context.stroke = stroke;
            }

            if (strokeWidth != null)
            {
                context.strokeWidth = strokeWidth;
            }

            if (strokeDasharray != null)
            {
                context.strokeDasharray = strokeDasharray;
            }

            // Draws the closed outline that LayoutContent stored as a single polygon.
            context.drawPolygon(pointXs, pointYs, null, null);

            context.restoreTransform();
        }
    }
}
