/*
 * Holds one elliptical arc as six values (center, x and y radius, stroke width, start angle, sweep
 * angle), fixed in the constructor and exposed only through read-only properties, two of which are
 * obsolete aliases. Hit testing always answers false. queryInterface answers one extra id itself
 * before deferring to ShapeBase. Equality compares all six values, and clone builds a new arc from
 * the same values, passing on the same center object.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class EllipticalArcShape : ShapeBase, IEllipticalArcShape, IShape, IInterfaceQuery, IValueEquatable<IShape>, ICloneable<IShape>
  {
  private readonly IPoint arcCenter;
  private readonly double arcXRadius;
  private readonly double arcYRadius;
  private readonly double arcStrokeWidth;
  private readonly double arcStartAngle;
  private readonly double arcSweepAngle;
  public IPoint center
    {
    get { return this.arcCenter; }
    }
  public double xRadius
    {
    get { return this.arcXRadius; }
    }
  public double yRadius
    {
    get { return this.arcYRadius; }
    }
  /// <summary>
  /// Returns only the x radius, so for a non-circular arc this alias ignores yRadius.
  /// </summary>
  [System.Obsolete("The \"IArcShape.radius\" has been deprecated.")]
  public double radius
    {
    get { return this.arcXRadius; }
    }
  [System.Obsolete("The \"IArcShape.width\" has been deprecated; please use \"strokeWidth\" instead.")]
  public double width
    {
    get { return this.arcStrokeWidth; }
    }
  public double strokeWidth
    {
    get { return this.arcStrokeWidth; }
    }
  public double startAngle
    {
    get { return this.arcStartAngle; }
    }
  public double sweepAngle
    {
    get { return this.arcSweepAngle; }
    }
  public EllipticalArcShape(IPoint center, double xRadius, double yRadius, double strokeWidth, double startAngle, double sweepAngle)
    {
    this.arcCenter = center;
    this.arcXRadius = xRadius;
    this.arcYRadius = yRadius;
    this.arcStrokeWidth = strokeWidth;
    this.arcStartAngle = startAngle;
    this.arcSweepAngle = sweepAngle;
    }
  /// <summary>
  /// Always false, so point hit tests never select an arc; the stroke test inherited from ShapeBase
  /// is false too.
  /// </summary>
  public override bool _contains(IPoint point)
    {
    return false;
    }
  public override bool _intersectsWith(IShape geometry)
    {
    return false;
    }
  /// <summary>
  /// The same kind string is reported whatever the two radii are.
  /// </summary>
  public override string ShapeKind
    {
    get { return "circular_arc"; }
    }
  public override IInterfaceQuery queryInterface(string id)
    {
    if (id == bko.a.q)
      {
      return this;
      }

    return base.queryInterface(id);
    }
  public override bool equalsWith(IShape geometry)
    {
    if (geometry == null)
      {
      return false;
      }

    if (geometry == this)
      {
      return true;
      }

    // Only EllipticalArcShape instances, including derived ones, can compare equal; any other
    // shape returns false.
    if (geometry is EllipticalArcShape)
      {
      EllipticalArcShape o = (EllipticalArcShape)geometry;

      // Doubles are compared exactly, so values differing only by rounding count as different
      // arcs; the center is compared by its own equalsWith rather than by reference.
      if (o.center.equalsWith(this.center) && o.xRadius == this.xRadius && o.yRadius == this.yRadius && o.startAngle == this.startAngle && o.strokeWidth == this.strokeWidth && o.sweepAngle == this.sweepAngle)
        {
        return true;
        }
      }

    return false;
    }
  public override IShape clone()
    {
    return new EllipticalArcShape(this.center, this.xRadius, this.yRadius, this.strokeWidth, this.startAngle, this.sweepAngle);
    }
  }
}
