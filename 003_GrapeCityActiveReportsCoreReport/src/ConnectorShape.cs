/*
 * Stores a box (left, top, width, height) and two optional points, a connection point and a
 * junction point, on top of an affine transform. assign and clone copy this state from another
 * IShapeBox, lerp blends two IShapeBox states by a ratio, and equalsWith compares the box values
 * and points. Either point may be null, and each operation treats a null point by its own rule, so
 * check the method before relying on a point being present.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ConnectorShape: AffineTransform, IShapeBox, IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
  {
    public ConnectorShape()
    {
      connectionPoint = null;
      junctionPoint = null;
    }

    /// <summary>
    /// Moves only the connection point. The junction point and the box's left and top stay where
    /// they are, and a null connection point makes this a no-op.
    /// </summary>
    public void translate(double dx, double dy)
    {
      if(connectionPoint != null)
      {
        connectionPoint.X += dx;
        connectionPoint.Y += dy;
      }
    }

    public override void init()
    {
      // Resets the base transform first, then sets the box fields to
      // ChartDataLoader.GetDoubleValue(0) and both points to null.
      base.init();
      left = ChartDataLoader.GetDoubleValue(0);
      top = ChartDataLoader.GetDoubleValue(0);
      width = ChartDataLoader.GetDoubleValue(0);
      height = ChartDataLoader.GetDoubleValue(0);
      connectionPoint = null;
      junctionPoint = null;
    }

    public override void assign(IInterpolable source)
    {
      base.assign(source);
      // source is cast to IShapeBox and used at once, so it must implement that interface. Its
      // points are taken through clone(). A null point on the source leaves this shape's current
      // point unchanged instead of clearing it.
      IShapeBox box = (source as IShapeBox);
      if(box._getConnectionPoint() != null)
      {
        connectionPoint = box._getConnectionPoint().clone();
      }
      if(box._getJunctionPoint() != null)
      {
        junctionPoint = box._getJunctionPoint().clone();
      }
      width = box._getWidth();
      height = box._getHeight();
      left = box._getLeft();
      top = box._getTop();
    }

    public override void lerp(IInterpolable start, IInterpolable end, double ratio)
    {
      base.lerp(start, end, ratio);
      IShapeBox startBox = (start as IShapeBox);
      IShapeBox endBox = (end as IShapeBox);
      width = ChartHelpers.InterpolateLinear(startBox._getWidth(), endBox._getWidth(), ratio);
      height = ChartHelpers.InterpolateLinear(startBox._getHeight(), endBox._getHeight(), ratio);
      left = ChartHelpers.InterpolateLinear(startBox._getLeft(), endBox._getLeft(), ratio);
      top = ChartHelpers.InterpolateLinear(startBox._getTop(), endBox._getTop(), ratio);
      // Points go through InterpolatePoint, so if either side lacks a point the result is null,
      // even when the other side has one.
      connectionPoint = InterpolatePoint(startBox._getConnectionPoint(), endBox._getConnectionPoint(), ratio);
      junctionPoint = InterpolatePoint(startBox._getJunctionPoint(), endBox._getJunctionPoint(), ratio);
    }

    private IPoint InterpolatePoint(IPoint start, IPoint end, double ratio)
    {
      if(start == null || end == null)
      {
        return null;
      }
      // Blends each coordinate on its own with ChartHelpers.InterpolateLinear.
      IPoint point = new Point2D(ChartHelpers.InterpolateLinear(start.X, end.X, ratio), ChartHelpers.InterpolateLinear(start.Y, end.Y, ratio));
      return point;
    }

    public override bool equalsWith(IInterpolable other)
    {
      // Values that are not an IShapeBox are never equal. The four branches cover each pairing of
      // the two points being both null or both present and equal. If one side has a point and the
      // other has none, no branch matches and the result is false. Every branch also needs exactly
      // equal left, top, width and height before the base comparison decides.
      if(other is IShapeBox)
      {
        IShapeBox box = (other as IShapeBox);
        if(connectionPoint == null && box._getConnectionPoint() == null && junctionPoint == null && box._getJunctionPoint() == null && width == box._getWidth() && height == box._getHeight() && left == box._getLeft() && top == box._getTop())
        {
          return base.equalsWith(box);
        }
        if(junctionPoint == null && box._getJunctionPoint() == null && connectionPoint != null && box._getConnectionPoint() != null && connectionPoint.equalsWith(box._getConnectionPoint()) && width == box._getWidth() && height == box._getHeight() && left == box._getLeft() && top == box._getTop())
        {
          return base.equalsWith(box);
        }
        if(connectionPoint == null && box._getConnectionPoint() == null && junctionPoint != null && box._getJunctionPoint() != null && junctionPoint.equalsWith(box._getJunctionPoint()) && width == box._getWidth() && height == box._getHeight() && left == box._getLeft() && top == box._getTop())
        {
          return base.equalsWith(box);
        }
        if(connectionPoint != null && box._getConnectionPoint() != null && connectionPoint.equalsWith(box._getConnectionPoint()) && junctionPoint != null && box._getJunctionPoint() != null && junctionPoint.equalsWith(box._getJunctionPoint()) && width == box._getWidth() && height == box._getHeight() && left == box._getLeft() && top == box._getTop())
        {
          return base.equalsWith(box);
        }
      }
      return false;
    }

    public double _getLeft()
    {
      return left;
    }

    public void _setLeft(double value)
    {
      left = value;
    }

    public double _getTop()
    {
      return top;
    }

    public void _setTop(double value)
    {
      top = value;
    }

    public double _getWidth()
    {
      return width;
    }

    public void _setWidth(double value)
    {
      width = value;
    }

    public double _getHeight()
    {
      return height;
    }

    public void _setHeight(double value)
    {
      height = value;
    }

    public IPoint _getConnectionPoint()
    {
      return connectionPoint;
    }

    public void _setConnectionPoint(double x, double y)
    {
      connectionPoint = new Point2D(x, y);
    }

    public IPoint _getJunctionPoint()
    {
      return junctionPoint;
    }

    public void _setJunctionPoint(double x, double y)
    {
      junctionPoint = new Point2D(x, y);
    }

    public override IInterpolable clone()
    {
      // A fresh shape starts with null points, so after assign a point on the copy is non-null
      // only where this shape's point is.
      ConnectorShape copy = new ConnectorShape();
      copy.assign(this);
      return copy;
    }

    private double left;
    private double top;
    private double width;
    private double height;
    /// <summary>
    /// Stays null until _setConnectionPoint, assign or lerp sets it, and translate moves it in
    /// place.
    /// </summary>
    private IPoint connectionPoint;
    private IPoint junctionPoint;
  }
}
