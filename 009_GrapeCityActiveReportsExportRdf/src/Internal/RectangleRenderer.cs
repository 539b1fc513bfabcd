/*
 * Renders rectangle items through one of two other renderers. When all four sides resolve to the
 * same border style, colour and width, a ShapeRenderer draws the item; otherwise a
 * GenericItemRenderer does. A new delegate renderer is created on each call. Items that are not
 * IRectangle draw nothing.
 */
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal sealed class RectangleRenderer : ControlRendererBase
  {
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.Rectangle;
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      if (!(area.ReportItem is IRectangle)) return;

      ControlRendererBase renderer;
      var style = area.GetStyle();
      if (HasSameBorderSettings(style))
      {
        renderer = new ShapeRenderer();
      }
      else
      {
        renderer = new GenericItemRenderer();
      }

      renderer.RenderContents(context, area, page, bounds);
    }

    /// <summary>
    /// All three checks must pass; one differing side in any of them selects GenericItemRenderer.
    /// </summary>
    private static bool HasSameBorderSettings(IStyle style)
    {
      return HasSameBorderStyle(style) && HasSameBorderColor(style) && HasSameBorderWidth(style);
    }
    private static bool HasSameBorderStyle(IStyle style)
    {
      // An empty default style counts as "Solid", and an empty side inherits the default. E.g.
      // default "Dashed", left empty and the rest "Dashed" gives all Dashed, which is true.
      var borderStyle =
        string.IsNullOrEmpty(style.DefaultBorderStyle) ? "Solid" : style.DefaultBorderStyle;
      var leftBorderStyle = string.IsNullOrEmpty(style.LeftBorderStyle) ? borderStyle : style.LeftBorderStyle;
      var topBorderStyle = string.IsNullOrEmpty(style.TopBorderStyle) ? borderStyle : style.TopBorderStyle;
      var rightBorderStyle = string.IsNullOrEmpty(style.RightBorderStyle) ? borderStyle : style.RightBorderStyle;
      var bottomBorderStyle = string.IsNullOrEmpty(style.BottomBorderStyle) ? borderStyle : style.BottomBorderStyle;

      // Plain string equality is case-sensitive, so "solid" and "Solid" count as different.
      return leftBorderStyle == topBorderStyle && leftBorderStyle == rightBorderStyle &&
             leftBorderStyle == bottomBorderStyle;
    }
    private static bool HasSameBorderColor(IStyle style)
    {
      // The colour check works the same way, with an empty default taken as "Black".
      var borderColor = string.IsNullOrEmpty(style.DefaultBorderColor) ? "Black" : style.DefaultBorderColor;
      var leftBorderColor = string.IsNullOrEmpty(style.LeftBorderColor) ? borderColor : style.LeftBorderColor;
      var topBorderColor = string.IsNullOrEmpty(style.TopBorderColor) ? borderColor : style.TopBorderColor;
      var rightBorderColor = string.IsNullOrEmpty(style.RightBorderColor) ? borderColor : style.RightBorderColor;
      var bottomBorderColor = string.IsNullOrEmpty(style.BottomBorderColor) ? borderColor : style.BottomBorderColor;

      return leftBorderColor == topBorderColor && leftBorderColor == rightBorderColor &&
             leftBorderColor == bottomBorderColor;
    }
    private static bool HasSameBorderWidth(IStyle style)
    {
      // An undefined default width is taken as 1pt, and undefined sides inherit it before the
      // comparison.
      var borderWidth = style.DefaultBorderWidth.IsUndefined ? new Length("1pt") : style.DefaultBorderWidth;
      var leftBorderWidth = style.LeftBorderWidth.IsUndefined ? borderWidth : style.LeftBorderWidth;
      var topBorderWidth = style.TopBorderWidth.IsUndefined ? borderWidth : style.TopBorderWidth;
      var rightBorderWidth = style.RightBorderWidth.IsUndefined ? borderWidth : style.RightBorderWidth;
      var bottomBorderWidth = style.BottomBorderWidth.IsUndefined ? borderWidth : style.BottomBorderWidth;

      return leftBorderWidth == topBorderWidth && leftBorderWidth == rightBorderWidth &&
             leftBorderWidth == bottomBorderWidth;
    }
  }
}
