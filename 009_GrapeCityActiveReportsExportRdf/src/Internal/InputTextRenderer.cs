/*
 * Writes an interactive text form field. After the base class syncs the colours and font, the
 * field's text is broken into lines with the page's font, width, wrap and alignment settings.
 * Those lines are then passed to the page together with the field's name, flags, border settings
 * and text alignment.
 */
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Rendering.Components;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Rendering.Tools;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal class InputTextRenderer : StyledRendererBase
  {
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.InputText;
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      base.RenderContents(context, area, page, bounds);

      var drawInputItem = area.ReportItem as IInputTextField;
      var style = drawInputItem.Style;
      page.WrapMode = (WrapMode)System.Enum.Parse(typeof(WrapMode), style.WrapMode, true);
      // The field's value is passed along with the style's alignment when resolving the horizontal
      // alignment.
      page.TextAlignment = RenderHelpers.GetTextAlign(style.TextAlign, drawInputItem.Value);

      const VerticalTextAlignment vAlign = VerticalTextAlignment.Middle;
      page.VerticalTextAlignment = vAlign;

      // Laying out with the same alignment, wrap and multiline settings just set on the page keeps
      // the pre-broken lines consistent with how the field is configured.
      var textLayout = page.TextLayoutService.Layout(drawInputItem.ContentValue, page.Font, bounds.Width, new TextLayoutParams { HorizontalAlignment = page.TextAlignment, MultiLine = drawInputItem.Multiline, VerticalAlignment = page.VerticalTextAlignment, WrapMode = page.WrapMode });
      var linesText = textLayout.Strings;

      var borderColor = RenderHelpers.GetColor(style.DefaultBorderColor);
      var borderStyle = GetBorderStyle(style.DefaultBorderStyle);
      // The resolved alignment is converted by member name, so InputTextAlign must have a member
      // for each alignment name used.
      var textAlign = (InputTextAlign)System.Enum.Parse(typeof(InputTextAlign), page.TextAlignment.ToString(), true);

      page.DrawTextInputField(bounds, drawInputItem.FieldName, drawInputItem.ReadOnly, drawInputItem.Required, borderStyle, (float)style.DefaultBorderWidth.ToPoints(), borderColor, drawInputItem.MaxLength, drawInputItem.Multiline, drawInputItem.Password, drawInputItem.SpellCheck, textAlign, linesText);
    }
  }
}
