/*
 * Draws ellipse and rounded-rectangle outlines on a GcGraphics in report line styles. The Double
 * style becomes two thin solid strokes, an outer one and one inset inside it; every other style is
 * converted to a dash style and drawn once. A rounded rectangle is built as a closed path with a
 * quadratic Bezier at each corner, and falls back to a plain rectangle when all four radii are
 * zero. For the inner stroke of a double rounded rectangle, the caller's CornerRadii object is
 * changed in place.
 */
using System;
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
  internal static class ShapeDrawingExtensions
  {
    public static void DrawEllipseDoubleLine(this GcGraphics graphics, RectangleF rect, Color color, float thickness, LineStyle style)
    {
      switch (style)
      {
        // Thickness is truncated to an integer n. Each stroke is a = max((n+1)/3, 1) and the gap
        // is g = max(n-2a, 0). For n=7, a=2 and g=3, so the inner line is drawn inset by 5 on
        // every side; when n<=1 only the outer line is drawn.
        case LineStyle.Double:
          int num1 = (int) thickness;
          int val1 = Math.Max((num1 + 1) / 3, 1);
          int val2 = Math.Max(num1 - val1 - val1, 0);
          thickness = (float) val1;
          graphics.DrawEllipse(rect, color, thickness, DashStyle.Solid);
          if (num1 <= 1)
            break;
          rect.Inflate((float) -val1 - (float) val2, (float) -val1 - (float) val2);
          graphics.DrawEllipse(rect, color, thickness, DashStyle.Solid);
          break;
        default:
          // LineStyle is converted by its numeric value, through byte, to PenStyles and then to a
          // dash style.
          graphics.DrawEllipse(rect, color, thickness, ((PenStyles) (byte) style).ToGcDoc());
          break;
      }
    }

    /// <summary>
    /// For Double, the radii in the corners object are overwritten with the inner values, and the
    /// caller sees these changes afterwards.
    /// </summary>
    public static void DrawRoundRectDoubleLine(
      this GcGraphics graphics,
      RectangleF rect,
      Color color,
      float thickness,
      LineStyle style,
      CornerRadii corners,
      float precision)
    {
      switch (style)
      {
        case LineStyle.Double:
          int num1 = (int) thickness;
          int val1 = Math.Max((num1 + 1) / 3, 1);
          int val2 = Math.Max(num1 - val1 - val1, 0);
          thickness = (float) val1;
          DrawRoundRect(graphics, rect, color, thickness, DashStyle.Solid, corners, precision);
          if (num1 <= 1)
            break;
          // A negative Inflate shrinks each side by stroke plus gap, which places the inner line
          // inside the outer one.
          rect.Inflate((float) -val1 - (float) val2, (float) -val1 - (float) val2);
          corners.TopLeft = InnerEdge(corners.TopLeft, val1);
          corners.TopRight = InnerEdge(corners.TopRight, val1);
          corners.BottomRight = InnerEdge(corners.BottomRight, val1);
          corners.BottomLeft = InnerEdge(corners.BottomLeft, val1);
          DrawRoundRect(graphics, rect, color, thickness, DashStyle.Solid, corners, precision);
          break;
        default:
          DrawRoundRect(graphics, rect, color, thickness, ((PenStyles) (byte) style).ToGcDoc(), corners, precision);
          break;
      }
    }

    public static void DrawRoundRect(this GcGraphics graphics, RectangleF rectF, Color color, float thickness, DashStyle style, CornerRadii corners, float precision)
    {
      float num = 1f;
      // The rectangle always shrinks by half a unit on each side, whatever the thickness.
      rectF.Inflate(-num * 0.5f, -num * 0.5f);
      if (corners.TopLeft == 0 && corners.TopRight == 0 && corners.BottomRight == 0 && corners.BottomLeft == 0)
      {
        graphics.DrawRectangle(rectF, color, thickness, style);
      }
      else
      {
        IPath roundPath = graphics.CreateRoundPath(rectF, corners, precision);
        try
        {
          graphics.DrawPath(roundPath, color, thickness, style);
        }
        finally
        {
          // The path is disposed even if DrawPath throws.
          roundPath?.Dispose();
        }
      }
    }

    /// <summary>
    /// Traces clockwise from the right end of the top edge. Each corner is a quadratic Bezier that
    /// uses the rectangle corner as its control point. A corner whose radius is not above precision
    /// gets no curve, so the straight lines join with a short chord, which is square only when the
    /// radius is 0. Radii are not limited to half a side.
    /// </summary>
    public static IPath CreateRoundPath(this GcGraphics graphics, RectangleF rect, CornerRadii corners, float precision)
    {
      SizeF sizeF1 = new SizeF((float) corners.TopLeft, (float) corners.TopLeft);
      SizeF sizeF2 = new SizeF((float) corners.TopRight, (float) corners.TopRight);
      SizeF sizeF3 = new SizeF((float) corners.BottomRight, (float) corners.BottomRight);
      SizeF sizeF4 = new SizeF((float) corners.BottomLeft, (float) corners.BottomLeft);
      IPath path = graphics.CreatePath();
      path.BeginFigure(new PointF(rect.Right - sizeF2.Width, rect.Top));
      if ((double) sizeF2.Width > (double) precision && (double) sizeF2.Height > (double) precision)
        path.AddQuadraticBezier(new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Top + sizeF2.Height));
      path.AddLine(new PointF(rect.Right, rect.Bottom - sizeF3.Height));
      if ((double) sizeF3.Width > (double) precision && (double) sizeF3.Height > (double) precision)
        path.AddQuadraticBezier(new PointF(rect.Right, rect.Bottom), new PointF(rect.Right - sizeF3.Width, rect.Bottom));
      path.AddLine(new PointF(rect.Left + sizeF4.Width, rect.Bottom));
      if ((double) sizeF4.Width > (double) precision && (double) sizeF4.Height > (double) precision)
        path.AddQuadraticBezier(new PointF(rect.Left, rect.Bottom), new PointF(rect.Left, rect.Bottom - sizeF4.Height));
      path.AddLine(new PointF(rect.Left, rect.Top + sizeF1.Height));
      if ((double) sizeF1.Width > (double) precision && (double) sizeF1.Height > (double) precision)
        path.AddQuadraticBezier(new PointF(rect.Left, rect.Top), new PointF(rect.Left + sizeF1.Width, rect.Top));
      // The last corner ends at (Left + r, Top); closing the figure returns along the top edge to
      // the start point.
      path.EndFigure(FigureEnd.Closed);
      return path;
    }

    /// <summary>
    /// A zero radius stays zero; otherwise the inner radius is r - 2t, but at least t/2 in
    /// integers. For example, r=10, t=2 gives 6, and r=3, t=2 gives 1.
    /// </summary>
    private static int InnerEdge(int outEdge, int lineThink)
    {
      return outEdge != 0 ? Math.Max(outEdge - lineThink * 2, lineThink / 2) : 0;
    }
  }
}
