/*
 * Base for legend shapes. Subclasses supply containment, kind, equality and cloning. Stroke hit
 * testing and intersection default to false. queryInterface returns the shape for two ids and null
 * for any other id.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal abstract class ShapeBase : IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>, IShapeHitTest
  {
  public abstract bool _contains(IPoint point);
  public abstract string ShapeKind { get; }
  public virtual bool _containsInStroke(IPoint point)
    {
    return false;
    }
  public virtual bool _intersectsWith(IShape geometry)
    {
    return false;
    }
  /// <summary>
  /// Ignores its argument and always returns a zero vector.
  /// </summary>
  protected Vector2D CreateEmptySize(Vector2D matrix)
    {
    return new Vector2D(0, 0);
    }
  public virtual IInterfaceQuery queryInterface(string id)
    {
    if (id == bko.a.i || id == bko.a.l)
      {
      return this;
      }

    return null;
    }
  public abstract bool equalsWith(IShape geometry);
  public abstract IShape clone();
  protected ShapeBase() {}
  }
}
