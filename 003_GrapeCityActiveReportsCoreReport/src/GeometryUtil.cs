/*
 * Tests whether segments AB and CD meet, using 2D cross products. _isCross is true exactly when
 * _getCrossPoint returns a point. _getCrossPoint finds the parameter along each segment and
 * returns the point on AB, or null when they are parallel or meet outside either segment.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class GeometryUtil
  {
  public static bool _isCross(IPoint a, IPoint b, IPoint c, IPoint d)
    {
    bool result = false;

    {
      IPoint crossingPoint = GeometryUtil._getCrossPoint(a, b, c, d);

      if (crossingPoint != null)
        {
        result = true;
        }
    }

    return result;
    }
  public static IPoint _getCrossPoint(IPoint a, IPoint b, IPoint c, IPoint d)
    {
    IPoint ret = null;
    double diviser1 = 0;
    double diviser2 = 0;

    IPoint ab = GeometryUtil.Subtract(b, a);

    IPoint cd = GeometryUtil.Subtract(d, c);

    diviser1 = GeometryUtil.Cross(ab, cd);

    diviser2 = GeometryUtil.Cross(GeometryUtil.Subtract(c, a), ab);

    // Both zero means the segments lie on one line. Those sharing an endpoint, or lying wholly on
    // one side of each other, return null here. Any other collinear case still has diviser1 zero
    // and gets null below.
    if (diviser2 == 0 && diviser1 == 0)
      {
      if (a.equalsWith(c) || a.equalsWith(d) || b.equalsWith(c) || b.equalsWith(d))
        {
        return ret;
        }

      if (GeometryUtil.AllSame(c.X - a.X < 0, c.X - b.X < 0, d.X - a.X < 0, d.X - b.X < 0)
        && GeometryUtil.AllSame(c.Y - a.Y < 0, c.Y - b.Y < 0, d.Y - a.Y < 0, d.Y - b.Y < 0))
        {
        return ret;
        }
      }

    if (diviser1 == 0)
      {
      return ret;
      }

    double numerator = GeometryUtil.Cross(GeometryUtil.Subtract(c, a), cd);

    // cross1 is the position along CD and cross2 the position along AB. Example: A(0,0), B(2,0),
    // C(1,-1), D(1,1) give ab×cd = 4 and both numerators 2, so both are 0.5 and the point is
    // (1,0).
    double cross1 = diviser2 / diviser1;

    double cross2 = numerator / diviser1;

    // The bounds are inclusive, so segments that only touch at an endpoint still count as
    // crossing.
    if (!(cross1 >= 0 && cross1 <= 1 && cross2 >= 0 && cross2 <= 1))
      {
      return ret;
      }

    return new Point2D(a.X + cross2 * ab.X, a.Y + cross2 * ab.Y);
    }
  private static double Cross(IPoint A, IPoint B)
    {
    return A.X * B.Y - A.Y * B.X;
    }
  private static IPoint Subtract(IPoint A, IPoint B)
    {
    return new Point2D(A.X - B.X, A.Y - B.Y);
    }
  /// <summary>
  /// Reads tests[0] unguarded, so at least one value must be passed.
  /// </summary>
  private static bool AllSame(params bool[] tests)
    {
    bool value = tests[0];

    for (int i = 1; i < tests.Length; i = i + 1)
      {
      if (tests[i] != value)
        {
        return false;
        }
      }

    return true;
    }
  }
}
