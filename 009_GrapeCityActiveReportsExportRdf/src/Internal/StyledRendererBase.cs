/*
 * Base class for the input-field renderers. RenderContents pushes the item's background colour,
 * font and text colour to the page, writing each one only when it differs from the value cached in
 * the render context. GetBorderStyle maps style strings to form-field border styles.
 */
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.ActiveReports.Rendering.Components;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal abstract class StyledRendererBase : ControlRendererBase
  {
    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      var style = area.GetStyle();
      var backColor = RenderHelpers.GetColor(style.BackgroundColor);
      if (context.BackColor != backColor)
      {
        context.BackColor = backColor;
        page.BackColor = backColor;
      }
      // The font is rebuilt when none is cached yet or when the style's font differs.
      if (context.Font == null || !RenderHelpers.FontEquals(context.Font, style))
      {
        var font = RenderHelpers.GetFont(style);
        context.Font = font;
        page.Font = font.Font;
      }
      // A missing text colour falls back to black.
      var color = style.Color.ToColor(Color.Black);
      if (context.ForeColor != color)
      {
        context.ForeColor = color;
        page.ForeColor = color;
      }
    }

    protected static InputBorderStyle GetBorderStyle(string borderStyle)
    {
      // Matching is exact and case-sensitive, so unlisted values such as "Dotted", or a
      // differently cased name, become Default.
      switch (borderStyle)
      {
        case "Dashed":
          return InputBorderStyle.Dashed;
        case "Inset":
          return InputBorderStyle.Inset;
        case "Solid":
          return InputBorderStyle.Solid;
        case "Default":
        default:
          return InputBorderStyle.Default;
      }
    }
  }
}
