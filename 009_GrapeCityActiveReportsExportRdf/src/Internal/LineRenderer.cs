/*
 * Draws a line item as a single or double stroke across its bounds. The signs of the line's width
 * and height choose which corners are joined and in which direction. A border style of None draws
 * nothing.
 */
using System;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal class LineRenderer : ControlRendererBase
  {
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.Line;
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      var line = area.ReportItem as ILine;
      var style = area.GetStyle();

      if (RenderHelpers.GetPenStyle(style.DefaultBorderStyle) == DS.PenStyles.None) return;

      var color = RenderHelpers.GetColor(style.DefaultBorderColor);
      // The colour is cached in the context, so the page is updated only when it changes.
      if (context.ForeColor != color)
      {
        context.ForeColor = color;
        page.ForeColor = color;
      }

      page.PenStyle = RenderHelpers.GetPenStyle(style.DefaultBorderStyle);
      page.PenWidth = RenderHelpers.GetPenWidth(style.DefaultBorderWidth);

      var drawMethod = new Action<float, float, float, float>(page.DrawLine);
      // A "Double" border style, in any letter case, switches the stroke to a double line.
      if(string.Equals("double", style.DefaultBorderStyle, StringComparison.InvariantCultureIgnoreCase))
        drawMethod = page.DrawDoubleLine;

      // Positive width and height go from top-left to bottom-right, and positive width alone goes
      // from bottom-left to top-right. With width 0, Right equals X, so the stroke is vertical.
      if (line.Width.ToInches() > 0)
      {
        if (line.Height.ToInches() > 0)
          drawMethod(bounds.X, bounds.Y, bounds.Right, bounds.Bottom);
        else
          drawMethod(bounds.X, bounds.Bottom, bounds.Right, bounds.Y);
      }
      else
      {
        if (line.Height.ToInches() > 0)
          drawMethod(bounds.Right, bounds.Y, bounds.X, bounds.Bottom);
        else
          drawMethod(bounds.Right, bounds.Bottom, bounds.X, bounds.Y);
      }
    }
  }
}
