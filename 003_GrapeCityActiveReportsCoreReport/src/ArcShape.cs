/*
 * Draws a circular arc centred on the origin, plus an optional short radial tick at its far end,
 * and hit-tests against the stroke of those paths. Radius, start angle and sweep come in through
 * setters that ignore NaN, and radius also ignores negative values. The paths are built only in
 * _renderRefresh, so Draw and hit testing have nothing to work with until that has run. The
 * direction flag decides whether the sweep is laid out toward larger angles from the start or
 * toward smaller ones, and both the arc and the end tick follow that choice.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// An item used to mark region of ellipse.
  /// </summary>
  /// <seealso>
  /// <cref>GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.HitTestableShape</cref>
  /// </seealso>
  /// <seealso>
  /// <cref>GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IShapeGeometry</cref>
  /// </seealso>
  internal class ArcShape : HitTestableShape, IRadiusStartShape, IShapeGeometry
   {
    readonly Boolean positiveDirection;
    readonly Boolean showEndMark;
    /// <summary>
    /// Angles are in radians, since they go straight into Math.Cos and Math.Sin.
    /// </summary>
    Double radius = 0;
    Double start = 0;
    Double sweepAngle = 0;
    /// <summary>
    /// Cached paths, rebuilt on every _renderRefresh and null before the first one.
    /// </summary>
    IPath arcPath;
    IPath endMarkPath;

    public ArcShape(Boolean positiveDirection, Boolean showEndMark)
     {
      this.positiveDirection = positiveDirection;
      this.showEndMark = showEndMark;
     }

    /// <summary>
    /// Total length of the end tick, which straddles the arc with half inside the radius and half
    /// outside.
    /// </summary>
    Double MarkLength() => 2.2;

    public Double sweep
     {
      get => this.sweepAngle;
      // A NaN assignment is ignored and the previous sweep is kept.
      set => this.sweepAngle = Double.IsNaN(value) ? this.sweepAngle : value;
     }

    public override IRectangle GetBox()
     {
      // The box covers the whole circle, not just the swept part; for example, radius 5 gives (-5,
      // -5, 10, 10).
      return new Rectangle(
        -this.radius,
        -this.radius,
        this.radius * 2,
        this.radius * 2
      );
     }

    public override IPoint _junction(IMatrix matrix, PointAttachmentInfo info)
     {
      // The attachment point is where the start angle meets the circle, mapped through the matrix;
      // info is not used.
      IPoint coordinate = PointTransforms._transformPoint(matrix, new Point2D(Math.Cos(this.start) * radius, Math.Sin(this.start) * radius), null);
      return coordinate;
     }

    protected override List<IPath> GetHitPoints()
     {
      List<IPath> paths = new List<IPath>();
      if (this.arcPath != null)
       {
        paths.Push(this.arcPath);
       }
      if (this.endMarkPath != null)
       {
        paths.Push(this.endMarkPath);
       }
      return paths;
     }

    public override void _refresh(IRenderSurface context)
     {
     }

    public override void _renderRefresh(IRenderSurface context)
     {
      // Both paths are rebuilt from the current radius, start and sweep, because _refresh does
      // nothing; the context's stroke width is stored on the shape.
      this.arcPath = this.BuildArcPath();
      this.endMarkPath = BuildEndMarkPath();
      this.strokeWidth = (Double)context.strokeWidth;
     }

    IPath BuildArcPath()
     {
      IPath path;
      if (this.positiveDirection)
       {
        // The builder is always handed a non-negative sweep: a negative sweep moves the start back
        // instead, so start 0 with sweep -1 becomes an arc from -1 sweeping 1 over the same span.
        if (this.sweep < 0)
         {
          path = ChartPathBuilder._defaultPathBuilder._buildArc(0, 0, this.radius, this.start + this.sweep, -this.sweep);
         }
        else
         {
          path = ChartPathBuilder._defaultPathBuilder._buildArc(0, 0, this.radius, this.start, sweep);
         }
       }
      else
       {
        // Here the span is mirrored to the other side of the start: start 1 with sweep 0.5 builds
        // from 0.5 sweeping 0.5, while a negative sweep extends forward from the start.
        if (sweep < 0)
         {
          path = ChartPathBuilder._defaultPathBuilder._buildArc(0, 0, this.radius, this.start, -sweep);
         }
        else
         {
          path = ChartPathBuilder._defaultPathBuilder._buildArc(0, 0, this.radius, this.start - this.sweep, sweep);
         }
       }
      return path;
     }

    IPath BuildEndMarkPath()
     {
      // 椭圆弧的圆心是原点，所以弧的起点不用加上椭圆的起点
      // 由结束点角度计算出线条的起点横纵坐标
      // 由结束点角度计算出线条的终点横纵坐标
      // 由上面两个点，绘制出一条线段
      if (this.showEndMark is false)
        return null;
      // arcend is the far end of the span in the chosen direction, which is the end of the arc
      // path away from start.
      double arcend;
      if (this.positiveDirection)
       {
        arcend = this.start + this.sweep;
       }
      else
       {
        arcend = this.start - this.sweep;
       }
      // With radius 10 the tick runs along the ray at arcend from radius 8.9 out to 11.1.
      double r = this.radius - this.MarkLength() / 2;
      IPoint startDvg = new Point2D(Math.Cos(arcend) * r, Math.Sin(arcend) * r);
      IPoint endDvg = new Point2D(Math.Cos(arcend) * (r + this.MarkLength()), Math.Sin(arcend) * (r + this.MarkLength()));
      var telbuilder = PathCommandBuilder._defaultPathCommandBuilder;
      List<IPathCommand> attachPath = new List<IPathCommand>();
      attachPath.Push(telbuilder._buildMoveToPathCommand(startDvg.X, startDvg.Y));
      attachPath.Push(telbuilder._buildLineToPathCommand(endDvg.X, endDvg.Y));
      return ChartPathBuilder._defaultPathBuilder._buildPath(attachPath);
     }

    public override void Draw(IRenderSurface context)
     {
      if (this.arcPath != null)
       context.drawPath(this.arcPath, default, default, default);
      if (this.showEndMark is true &&
                this.endMarkPath != null)
       context.drawPath(this.endMarkPath, default, default, default);
     }

    public override Boolean _contain(IPoint point)
     {
      // Only the stroke counts, so a point inside the circle but off the arc is not a hit.
      var isInPath = this._containStroke(point);
      return isInPath;
     }

    public Double _getStart()
     {
      return this.start;
     }

    public void _setStart(Double value)
     {
      if (Double.IsNaN(value) is false)
        this.start = value;
     }

    public Double _getRadius()
     {
      return this.radius;
     }

    public void _setRadius(Double value)
     {
      if (Double.IsNaN(value) is false && value >= 0)
        this.radius = value;
     }
   }
}
