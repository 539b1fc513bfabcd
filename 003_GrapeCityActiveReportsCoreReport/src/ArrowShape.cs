/*
 * Draws a straight line from the origin at a given angle and length, plus an optional short tick
 * across its far end, and hit-tests against the stroke of those paths. The direction flag flips
 * the line so it points opposite the angle. Angle and length come in through setters that ignore
 * NaN, and negative lengths are ignored too. The paths are built only in _renderRefresh, so
 * drawing and hit testing have nothing to use before that runs. The shape's junction is the
 * origin, which is the line's fixed end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// An item used to mark region of a line.
  /// </summary>
  /// <seealso>
  /// <cref>GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.HitTestableShape</cref>
  /// </seealso>
  /// <seealso>
  /// <cref>GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IShapeGeometry</cref>
  /// </seealso>
  internal class ArrowShape : HitTestableShape, IAngleShape, IShapeGeometry
   {
    readonly Boolean positiveDirection;
    readonly Boolean showEndMark; //箭头样式
    /// <summary>
    /// The angle is in radians, because it goes straight into Math.Cos and Math.Sin.
    /// </summary>
    Double angle = 0;  //角度
    Double length = 0;  //长度
    IPath linePath;
    IPath endMarkPath;

    /// <summary>
    /// Total length of the end tick, which is centred on the line's end point.
    /// </summary>
    Double MarkLength() => 2.2;

    public ArrowShape(Boolean positiveDirection, Boolean showEndMark)
     {
      this.positiveDirection = positiveDirection;
      this.showEndMark = showEndMark;
     }

    public Double Length
     {
      get => length;
      set
       {
        // NaN or negative values are ignored and the previous length stays.
        if (Double.IsNaN(value) is false && value >= 0)
          length = value;
       }
     }

    public override IRectangle GetBox()
     {
      // The box spans the origin and the end point; for example, end (-3, 4) gives left -3, top 0,
      // width 3 and height 4.
      IPoint end = GetEndPoint();
      Double left = Math.Min(end.X, 0);
      Double top = Math.Min(end.Y, 0);
      Double width = Math.Max(end.X, 0) - left;
      Double height = Math.Max(end.Y, 0) - top;
      return new Rectangle(left, top, width, height);
     }

    public override IPoint _junction(IMatrix matrix, PointAttachmentInfo info)
     {
      // The junction is the origin, where the line starts, mapped through the matrix; info is not
      // used.
      IPoint coordinate = PointTransforms._transformPoint(matrix, new Point2D(0, 0), null);
      return coordinate;
     }

    protected override List<IPath> GetHitPoints()
     {
      List<IPath> paths = new List<IPath>();
      if (this.linePath != null)
       {
        paths.Push(this.linePath);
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
      this.linePath = this.BuildLinePath();
      // Both paths are rebuilt from the current angle and length because _refresh does nothing;
      // the context's stroke width is stored on the shape.
      this.endMarkPath = BuildEndMarkPath();
      this.strokeWidth = (Double)context.strokeWidth;
     }

    IPath BuildLinePath()
     {
      IPath path;
      // This uses the same end point as GetBox, so the box and the drawn line agree.
      IPoint coordinate = this.GetEndPoint();
      var telbuilder = PathCommandBuilder._defaultPathCommandBuilder;
      List<IPathCommand> listPath = new List<IPathCommand>();
      listPath.Push(telbuilder._buildMoveToPathCommand(0f, 0f));
      listPath.Push(telbuilder._buildLineToPathCommand(coordinate.X, coordinate.Y));
      path = ChartPathBuilder._defaultPathBuilder._buildPath(listPath);
      return path;
     }

    IPath BuildEndMarkPath()
     {
      // 计算出标志符号的偏移角，这个角度一个是单位向量，一个是垂直它的单位向量
      // 计算以线条终点为中心的标记的端点
      // 绘制出一个标记
      double r = this.Length;
      // Reversing the unit vector for the negative direction makes line_ed_dvg equal to
      // GetEndPoint.
      var unit_line = new Vector2D2(Math.Cos(this.angle), Math.Sin(this.angle));
      if (this.positiveDirection is false)
       {
        unit_line = unit_line.reverse();
       }
      //这条线的终点就是最终显示的图表一端的端部坐标
      IPoint line_ed_dvg = new Point2D(unit_line.X * r, unit_line.Y * r);
      var unit_vec = Vector2D2.getPerp(unit_line);
      // The tick ends lie 1.1 to either side of the end point along the perpendicular; angle 0
      // with length 10 gives a vertical tick through (10, 0) that spans 2.2.
      IPoint p1_dvg = Vector2D2.endPoint(line_ed_dvg, unit_vec, this.MarkLength() / 2);
      IPoint p2_dvg = Vector2D2.endPoint(line_ed_dvg, unit_vec.reverse(), this.MarkLength() / 2);
      //绘制标注符号
      var telbuilder = PathCommandBuilder._defaultPathCommandBuilder;
      List<IPathCommand> attachPath = new List<IPathCommand>();

      attachPath.Push(telbuilder._buildMoveToPathCommand(p1_dvg.X, p1_dvg.Y));
      attachPath.Push(telbuilder._buildLineToPathCommand(p2_dvg.X, p2_dvg.Y));
      return ChartPathBuilder._defaultPathBuilder._buildPath(attachPath);
     }

    IPoint GetEndPoint()
     {
      // For the negative direction both components are negated, so the line points opposite the
      // angle.
      if (this.positiveDirection is true)
       {
        return new Point2D(Math.Cos(this.angle) * this.Length, Math.Sin(this.angle) * this.Length);
       }
      return new Point2D(-Math.Cos(this.angle) * this.Length, -Math.Sin(this.angle) * this.Length);
     }

    public override void Draw(IRenderSurface context)
     {
      if (this.linePath != null)
       context.drawPath(this.linePath, default, default, default);
      if (this.showEndMark is true &&
                this.endMarkPath != null)
       context.drawPath(this.endMarkPath, default, default, default);
     }

    public override Boolean _contain(IPoint point)
     {
      // Only the stroke counts for hits, since the line has no filled area.
      var isInPath = this._containStroke(point);
      return isInPath;
     }

    public Double _getAngle()
     {
      return this.angle;
     }

    public void _setAngle(Double value)
     {
      // A NaN value is ignored and the previous angle is kept.
      if (Double.IsNaN(value) is false)
        this.angle = value;
     }
   }
}
