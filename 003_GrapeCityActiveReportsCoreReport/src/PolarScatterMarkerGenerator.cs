/*
 * Three reference-line elements for a polar chart build their polyline shape in LayoutContent from
 * the chart host's cartesian group view and its two axes. AngularGridLine maps its value through
 * the vertical axis scale to an angle. It then draws a segment at that angle between the inner and
 * outer radius, pulled in so both ends lie on the straight edges between neighbouring ticks.
 * RadialPolylineShape maps its value to a radius on the horizontal axis and traces an arc over the
 * vertical axis range. RadialPolygonShape draws a spoke at the value's angle, from the minimum to
 * the maximum horizontal-axis radius.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class AngularGridLine : ReferenceLineElement
{
    public AngularGridLine(IReferenceLineOverlay lon, GroupView market, SeriesSlice marketPointer)
        : base(lon, market, marketPointer)
    {
    }

    protected override void LayoutContent(IRenderSurface snapshot, IRenderState chartMarkerOptions)
    {
        // Both lists are reset first, so a value with no scaled position yields an empty polyline.
        xValues = new List<double>();
        var cartesianGroupView = ChartHost._getCartesianGroupView();
        var verticalAxisView = cartesianGroupView._verticalAxisView();
        yValues = new List<double>();
        var markerAngle = _value();
        // GetEdgePoints treats this scaled vertical-axis value as an angle.
        var markerRadius = verticalAxisView._scaleModel._value(markerAngle);

        if (markerRadius.HasValue)
        {
            var calculate = GetEdgePoints(markerRadius.Value, cartesianGroupView._verticalAxisView() as IRadialAxisLayout, verticalAxisView._scaleModel._getReversed());

            xValues = calculate.Xs;
            yValues = calculate.Ys;
        }
        
        // Each x is paired with the y at the same index.
        var points = ArrayExtensions.Map<IPoint, double>(xValues, (x, i) => new Point2D(x, ArrayExtensions.Get(yValues, i)));
        shape = new PolylineShape(points, getStrokeWidth());
    }

    /// <summary>
    /// Returns an outer point at radius d and an inner point at innerRadius times d on the ray at
    /// angle a. When c is true, the tick order is reversed before the search.
    /// </summary>
    private IPointSeries GetEdgePoints(double a, IRadialAxisLayout b, bool c)
    {
        var startAngle = b._startAngle();
        var endAngle = startAngle + b._sweep;
        // An angle outside startAngle..startAngle+sweep gives an empty series and no line.
        if (a < startAngle || a > endAngle)
            return new PointSeries2(new List<double>(), new List<double>());
        var ticks = ArrayExtensions.slice(b._scaleModel._ticks());
        if (c) ArrayExtensions.reverse(ticks);
        double start = 0;
        double end = ticks.Count - 1;
        // Afterwards start is the last tick whose angle is not above a, and end is the first tick
        // above it; if no tick exceeds a, end stays at the last index.
        for (var i = 0; i < ticks.Count; ++i) {
            var scaleTick = ArrayExtensions.Get(ticks, i);
            var n = b._scaleModel._value(scaleTick).Value;
            if (n > a) {
                end = i;
                break;
            }
            start = i;
        }

        var r = new List<double>();
        var o = new List<double>();
        var d = b._radius;
        var c1 = b._innerRadius * d;
        var m = b._scaleModel._value(ArrayExtensions.Get(ticks, start)).Value;
        var u = b._scaleModel._value(ArrayExtensions.Get(ticks, end)).Value;
        var p = u - m;
        // a1 scales the radius so the point falls on the chord between the two tick points. For p
        // = π/2 and a midway, u−a−p/2 = 0, so a1 = cos(π/4) ≈ 0.707; at a = u, a1 = 1 and the
        // point is on the circle.
        var a1 = MathHelper.cos(p / 2) / MathHelper.cos(MathHelper.abs(u - a - p / 2));

        // The outer point is pushed first, then the inner one, so the segment runs from the rim
        // inward.
        ArrayExtensions.Push(r, new double[] { MathHelper.cos(a) * a1 * d + b.CenterX });
        ArrayExtensions.Push(o, new double[] { MathHelper.sin(a) * a1 * d + b.CenterY });
        ArrayExtensions.Push(r, new double[] { MathHelper.cos(a) * a1 * c1 + b.CenterX });
        ArrayExtensions.Push(o, new double[] { MathHelper.sin(a) * a1 * c1 + b.CenterY });

        return new PointSeries2(r, o);
    }
}

internal class RadialPolylineShape : ReferenceLineElement, IReferenceCircleView, IReferenceLineView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
{
    private double radius;
    private double startAngle;
    private double sweepAngle;

    public RadialPolylineShape(IReferenceLineOverlay lon, GroupView market, SeriesSlice marketPointer)
        : base(lon, market, marketPointer)
    {
    }
    
    protected override void LayoutContent(IRenderSurface snapshot, IRenderState chartMarkerOptions)
    {
        var cartesianGroupView = ChartHost._getCartesianGroupView();
        var horizontalAxisView = cartesianGroupView._horizontalAxisView();
        var verticalAxisView = cartesianGroupView._verticalAxisView(); 
        var markerAngle = _value();

        // The radius comes from the horizontal axis; the arc's angles come from the vertical axis.
        radius = horizontalAxisView._scaleModel._value(markerAngle).Value;
        startAngle = verticalAxisView._scaleModel._value(verticalAxisView._scaleModel._minimum).Value;
        sweepAngle = verticalAxisView._scaleModel._value(verticalAxisView._scaleModel._maximum).Value - startAngle;
        // A zero sweep returns without assigning shape.
        if (sweepAngle == 0) return;
        shape = _createPolylineShape(cartesianGroupView.CenterX(), cartesianGroupView.CenterY(), radius, startAngle, sweepAngle, getStrokeWidth(), ChartDataLoader.GetDoubleValue(58));
    }

    /// <summary>
    /// a and b are the centre, c the radius, d the start angle, e the sweep, f the stroke width and
    /// g the number of steps. For d = 0, e = π and g = 4, points land at 0, π/4, π/2, 3π/4 and π,
    /// five in all.
    /// </summary>
    public IPolygonShape _createPolylineShape(double a, double b, double c, double d, double e, double? f, double g = 600)
    {
        var bs = new List<IPoint>();
        var h = d;
        var i = e / g;
        while (true)
        {
            // Clamps the last step to exactly d + e, so rounding drift can never carry the arc
            // past its end.
            if (MathHelper.abs(h - d) >= MathHelper.abs(e))
                h = d + e;
            ArrayExtensions.Push(bs, new IPoint[] { new Point2D(a + MathHelper.cos(h) * c, b + MathHelper.sin(h) * c) });
            // Stops only once the end angle has been emitted; magnitudes are compared so a
            // negative sweep ends the same way.
            if (MathHelper.abs(h - d) >= MathHelper.abs(e)) break;
            h += i;
        }

        return new PolylineShape(bs, f);
    }

    /// <summary>
    /// Returns the radius from the last layout, or 0 before any layout.
    /// </summary>
    public double _getRadius()
    {
        return radius;
    }
}

internal class RadialPolygonShape : ReferenceLineElement
{
    public RadialPolygonShape(IReferenceLineOverlay lon, GroupView market, SeriesSlice marketPointer)
        : base(lon, market, marketPointer)
    {
    }
    
    protected override void LayoutContent(IRenderSurface snapshot, IRenderState chartMarkerOptions)
    {
        xValues = new List<double>();
        var cartesianGroupView = ChartHost._getCartesianGroupView();
        var horizontalAxisView = cartesianGroupView._horizontalAxisView();
        var verticalAxisView = cartesianGroupView._verticalAxisView(); 
        var markerAngle = _value();
        var cx = cartesianGroupView.CenterX();
        var cy = cartesianGroupView.CenterY();
        yValues = new List<double>();
        var maxA = horizontalAxisView._scaleModel._value(horizontalAxisView._scaleModel._maximum);
        var minA = horizontalAxisView._scaleModel._value(horizontalAxisView._scaleModel._minimum);
        var angle = verticalAxisView._scaleModel._value(markerAngle);
        // If any of the three scaled values is null, the lists stay empty and the polyline has no
        // points.
        if (maxA != null && minA != null && angle != null)
        {
            // Entries 0 hold the maximum-radius end of the spoke and entries 1 the minimum-radius
            // end.
            MathHelpers._assignValueToArray<double>(xValues, 0d, MathHelper.cos(angle) * maxA.Value + cx, ChartDataLoader.GetDoubleValue(2));
            MathHelpers._assignValueToArray<double>(xValues, 1d, MathHelper.cos(angle) * minA.Value + cx, ChartDataLoader.GetDoubleValue(2));
            MathHelpers._assignValueToArray<double>(yValues, 0d, MathHelper.sin(angle) * maxA.Value + cy, ChartDataLoader.GetDoubleValue(2));
            MathHelpers._assignValueToArray<double>(yValues, 1d, MathHelper.sin(angle) * minA.Value + cy, ChartDataLoader.GetDoubleValue(2));
        }
            
        var calculate = ArrayExtensions.Map<IPoint, double>(xValues, (a, b) => new Point2D(a, ArrayExtensions.Get(yValues, b)));
        shape = new PolylineShape(calculate, getStrokeWidth());
    }
}
}
