/*
 * Draws a circular reference line at the radius found by mapping the element's value through the
 * horizontal axis scale. GetCirclePoints puts one vertex at each vertical-axis tick angle, so the
 * circle is drawn as a polyline through the tick directions. The radius is kept for _getRadius.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class RadialAxisLine : ReferenceLineElement, IReferenceCircleView, IReferenceLineView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
{
    private double radius;

    
        public RadialAxisLine(IReferenceLineOverlay lon, GroupView market, SeriesSlice marketPointer)
            : base(lon, market, marketPointer)
    {
    }

    /// <summary>
    /// Returns the radius from the last layout, or 0 before LayoutContent has run.
    /// </summary>
    public double _getRadius()
    {
        return radius;
    }
    
    protected override void LayoutContent(IRenderSurface snapshot, IRenderState chartMarkerOptions)
    {    
        var cartesianGroupView = ChartHost._getCartesianGroupView();
        var horizontalAxisView = cartesianGroupView._horizontalAxisView();
        var verticalAxisView = cartesianGroupView._verticalAxisView();
        
        var markerAngle = _value();
        radius = horizontalAxisView._scaleModel._value(markerAngle).Value;

        var series = GetCirclePoints(verticalAxisView as IRadialAxisLayout, radius);
        // If either coordinate list is null, layout stops and shape is left as it was.
        if (series.Xs == null || series.Ys == null) return;

        var points = ArrayExtensions.Map<IPoint, double>(series.Xs, (x, i) => new Point2D(x, ArrayExtensions.Get(series.Ys, i)));
        shape = new PolylineShape(points, getStrokeWidth());
    }

    private IPointSeries GetCirclePoints(IRadialAxisLayout a, double b)
    {
        // A negative radius, or one larger than the layout radius, gives an empty series and so an
        // empty polyline.
        if (b < 0 || b > a._radius)
            return new PointSeries2(new List<double>(), new List<double>());
        var ticks = a._scaleModel._ticks();
        var xs = new List<double>();
        var ys = new List<double>();
        // Ticks at 0, π/2, π and 3π/2 with b = 10 and the centre at (0,0) give (10,0), (0,10),
        // (−10,0) and (0,−10). No closing point is added back at the first tick.
        for (var i = 0; i < ticks.Count; ++i)
        {
            var tick = ArrayExtensions.Get(ticks, i);
            var angle = a._scaleModel._value(tick).Value;
            ArrayExtensions.Push(xs, new double[] { MathHelper.cos(angle) * b + a.CenterX });
            ArrayExtensions.Push(ys, new double[] { MathHelper.sin(angle) * b + a.CenterY });
        }

        return new PointSeries2(xs, ys);
    }
}
}
