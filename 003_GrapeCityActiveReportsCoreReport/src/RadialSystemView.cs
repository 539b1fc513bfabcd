/*
 * Draws the plot-area background of a radial chart as one polygon band per vertical axis view,
 * lying between the axis's inner and outer radius. It renders in two passes: the fill pass runs
 * first with the stroke disabled, and the outline pass runs second with the fill cleared. Nothing
 * is drawn during a label render pass.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RadialSystemView : CoordinateSystemView
  {
    public RadialSystemView(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
    {
    }
    public override void _renderCartesianSystem(IRenderSurface surface, IRenderState state)
    {
      if (!state._renderLabel)
      {
        // Everything drawn here sits between this call and restoreTransform, so the transform
        // always stays paired.
        surface.beginTransform();
        List<IRadialAxisView> axisViews = ArrayExtensions.asArray<IRadialAxisView>(_getVerticalAxisViews());
        ApplyPlotAreaFill(surface);
        // A zero stroke width keeps the fill pass from also drawing outlines.
        surface.strokeWidth = new double?(0.0);
        // The fill pass is skipped entirely when the plot-area fill is transparent.
        if (!ColorUtilities._isTransparent(surface.fill))
        {
          foreach (var axisView in axisViews)
          {
            DrawBand(surface, axisView);
          }
        }
        // The fill is cleared before the outline pass so that the bands are not painted a second
        // time.
        StyleBuilder._applyFill(surface, ChartColor.None());
        ApplyPlotAreaLine(surface);
        // Outlines are drawn only if ApplyPlotAreaLine left a positive stroke width.
        if (surface.strokeWidth.HasValue && surface.strokeWidth.GetValueOrDefault() > 0)
        {
          foreach (var axisView in axisViews)
          {
            DrawBand(surface, axisView);
          }
        }
        surface.restoreTransform();
      }
    }
    private void DrawBand(IRenderSurface surface, IRadialAxisView axisView)
    {
      double outerRadius = 0.0;
      List<IPoint> points = default(List<IPoint>);
      List<double> angles = default(List<double>);
      int index = 0;
      // _innerRadius acts as a fraction of _radius; for example, 0.25 × 100 gives an inner radius
      // of 25.
      double innerRadius = axisView._innerRadius * axisView._radius;
      points = new List<IPoint>();
      outerRadius = axisView._radius;
      angles = axisView.__angles(axisView);
      index = 0;
      // With no angles, the point list stays empty and drawPolygon receives empty coordinate
      // arrays.
      if (angles.Count > 0)
      {
        // The outer ring is traced in angle order and the inner ring in reverse, which closes the
        // band. For example, angles a0, a1, a2 give the points o0, o1, o2, i2, i1, i0.
        for (; index < angles.Count; index++)
        {
          double angle = ArrayExtensions.Get<double>(angles, index);
          double outerX = MathHelper.cos(angle) * outerRadius + axisView.CenterX;
          double outerY = MathHelper.sin(angle) * outerRadius + axisView.CenterY;
          ArrayExtensions.Push<IPoint>(points, new IPoint[] { new Point2D(outerX, outerY) });
        }
        for (int reverseIndex = angles.Count - 1; reverseIndex >= 0; reverseIndex--)
        {
          double angle = ArrayExtensions.Get<double>(angles, reverseIndex);
          double innerX = MathHelper.cos(angle) * innerRadius + axisView.CenterX;
          double innerY = MathHelper.sin(angle) * innerRadius + axisView.CenterY;
          ArrayExtensions.Push<IPoint>(points, new IPoint[] { new Point2D(innerX, innerY) });
        }
      }
      // The points are split into parallel X and Y arrays, which keep the same order.
      surface.drawPolygon(
        ArrayExtensions.Map<double, IPoint>(points, (point) => { return point.X; }),
        ArrayExtensions.Map<double, IPoint>(points, (point) => { return point.Y; }),
        null,
        null
      );
    }
  }
}
