/*
 * Holds a six-corner outline made of a top pair, a neck pair and a bottom pair, fixed at
 * construction. Bounds, center and containment are all derived from the points list in outline
 * order. scale and clone build new shapes instead of reassigning this one's corners.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TrapezoidShape : ICloneable<TrapezoidShape>
  {
    private IPoint leftTopPoint;
    private IPoint rightTopPoint;
    private IPoint leftNeckPoint;
    private IPoint rightNeckPoint;
    private IPoint leftBottomPoint;
    private IPoint rightBottomPoint;

    /// <summary>
    /// Arguments come in the order points walks the outline, down the right side and back up the
    /// left, so a list in that order maps straight back into a shape.
    /// </summary>
    public TrapezoidShape(IPoint leftTopValue, IPoint rightTopValue, IPoint rightNeckValue, IPoint rightBottomValue, IPoint leftBottomValue, IPoint leftNeckValue)
    {
      leftTop = leftTopValue;
      rightTop = rightTopValue;
      rightNeck = rightNeckValue;
      rightBottom = rightBottomValue;
      leftBottom = leftBottomValue;
      leftNeck = leftNeckValue;
    }

    public IPoint leftTop
    {
      get { return this.leftTopPoint; }

      private set { this.leftTopPoint = value; }
    }

    public IPoint rightTop
    {
      get { return this.rightTopPoint; }

      private set { this.rightTopPoint = value; }
    }

    public IPoint leftNeck
    {
      get { return this.leftNeckPoint; }

      private set { this.leftNeckPoint = value; }
    }

    public IPoint rightNeck
    {
      get { return this.rightNeckPoint; }

      private set { this.rightNeckPoint = value; }
    }

    public IPoint leftBottom
    {
      get { return this.leftBottomPoint; }

      private set { this.leftBottomPoint = value; }
    }

    public IPoint rightBottom
    {
      get { return this.rightBottomPoint; }

      private set { this.rightBottomPoint = value; }
    }

    public TrapezoidShape scale(double scaleX, double scaleY)
    {
      // A NaN factor on either axis returns null, so callers must check the result.
      if (DoubleHelper.isNaN(scaleX) || DoubleHelper.isNaN(scaleY))
      {
        return null;
      }

      // Each center combines two corners through a loaded divisor; the angle is measured between
      // the vector joining the two centers and the vertical.
      IPoint topCenter = new Point2D((leftTop.X + rightTop.X) / ChartDataLoader.GetDoubleValue(16), (leftTop.Y + rightTop.Y) / ChartDataLoader.GetDoubleValue(16));
      IPoint bottomCenter = new Point2D((leftBottom.X + rightBottom.X) / ChartDataLoader.GetDoubleValue(16), (leftBottom.Y + rightBottom.Y) / ChartDataLoader.GetDoubleValue(16));
      IPoint middle = new Point2D((topCenter.X + bottomCenter.X) / ChartDataLoader.GetDoubleValue(16), (topCenter.Y + bottomCenter.Y) / ChartDataLoader.GetDoubleValue(16));
      double angle = Vector2D2.angle(Vector2D2.pointSub(bottomCenter, topCenter), Vector2D2.vertical());

      // The scale is wrapped between a rotation by that angle and its reverse, so the factors
      // follow the shape's tilt rather than the plain axes.
      var matrix = new Matrix(null);
      ((IMatrix)matrix).rotate(angle, null);
      ((IMatrix)matrix).scale(scaleX, scaleY);
      ((IMatrix)matrix).rotate(-angle, null);
      // The shift is the gap between middle and where it lands, so middle stays in place; if (10,
      // 10) lands at (14, 12), the shift is (-4, -2).
      IPoint moved = PointTransforms._transformPoint(matrix, middle, null);
      ((IMatrix)matrix).translate(middle.X - moved.X, middle.Y - moved.Y);
      List<IPoint> transformed = PointTransforms._transformPoints(matrix, points);

      // The first two corners are read from positions 0 and 1, and the rest from loaded positions
      // in the same list.
      return new TrapezoidShape(
        ArrayExtensions.Get(transformed, 0),
        ArrayExtensions.Get(transformed, 1),
        ArrayExtensions.Get(transformed, ChartDataLoader.GetIntValue(3)),
        ArrayExtensions.Get(transformed, ChartDataLoader.GetIntValue(14)),
        ArrayExtensions.Get(transformed, ChartDataLoader.GetIntValue(21)),
        ArrayExtensions.Get(transformed, ChartDataLoader.GetIntValue(27)));
    }

    /// <summary>
    /// Widths are straight-line corner distances, so they are measured along the tilt and not along
    /// X.
    /// </summary>
    public double topWidth()
    {
      return GeometryUtils.DisPointToPoint(leftTop, rightTop);
    }

    public double bottomWidth()
    {
      return GeometryUtils.DisPointToPoint(leftBottom, rightBottom);
    }

    /// <summary>
    /// leftTop->rightTop->rightNeck->rightBottom->leftBottom->leftNeck
    /// </summary>
    public List<IPoint> points
    {
      get
      {
        // A new list is built on each call, so adding or removing items does not change the shape.
        return new List<IPoint>() { leftTop, rightTop, rightNeck, rightBottom, leftBottom, leftNeck };
      }
    }

    /// <summary>
    /// For X values 0, 10, 8, 7, 3 and 2 the box gets left 0 and width 10.
    /// </summary>
    public IRectangle _rectangle()
    {
      var left = MathHelper.min(ArrayExtensions.toArray(XValues));
      var top = MathHelper.min(ArrayExtensions.toArray(YValues));
      var width = MathHelper.max(ArrayExtensions.toArray(XValues)) - left;
      var height = MathHelper.max(ArrayExtensions.toArray(YValues)) - top;
      return new Rectangle(left, top, width, height);
    }

    public List<double> XValues
    {
      get
      {
        return ArrayExtensions.Map(points, point => point.X);
      }
    }

    public List<double> YValues
    {
      get
      {
        return ArrayExtensions.Map(points, point => point.Y);
      }
    }

    public IPoint center
    {
      get
      {
        // This is the middle of the bounding box, not an average of the six corners.
        return _rectangle().center;
      }
    }

    public bool contains(IPoint point)
    {
      // The corners are joined in the order points lists them.
      if (PolygonHelper.ContainsPointXY(point, XValues, YValues))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Validate whether the shape has the same coordinates as another shape.
    /// </summary>
    /// <param name="other">The other shape.</param>
    /// <returns>Returns true if the two shapes have the same coordinates, otherwise false.</returns>
    public bool equalsWith(TrapezoidShape other)
    {
      // The same instance is equal at once; otherwise all six corners must match through their own
      // equalsWith.
      if (this != other)
      {
        return leftTop.equalsWith(other.leftTop)
          && rightTop.equalsWith(other.rightTop)
          && leftNeck.equalsWith(other.leftNeck)
          && rightNeck.equalsWith(other.rightNeck)
          && leftBottom.equalsWith(other.leftBottom)
          && rightBottom.equalsWith(other.rightBottom);
      }

      return true;
    }

    public TrapezoidShape clone()
    {
      var copy = new TrapezoidShape(leftTop.clone(), rightTop.clone(), rightNeck.clone(), rightBottom.clone(), leftBottom.clone(), leftNeck.clone());
      return copy;
    }
  }
}
