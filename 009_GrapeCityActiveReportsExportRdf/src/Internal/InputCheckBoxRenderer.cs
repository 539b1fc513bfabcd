/*
 * Writes an interactive check box form field. The base class first syncs the background colour,
 * font and text colour. Then the wrap mode, alignment, pen and border settings are set, and the
 * field's name, flags, checked state and check style go to the page.
 */
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using GrapeCity.ActiveReports.Rendering.Components;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal class InputCheckBoxRenderer : StyledRendererBase
  {
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.InputCheckbox;
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      base.RenderContents(context, area, page, bounds);

      var drawInputItem = area.ReportItem as IInputCheckBoxField;
      var style = drawInputItem.Style;
      // Enum.Parse ignores case but throws when the style string names no WrapMode member.
      page.WrapMode = (WrapMode)System.Enum.Parse(typeof(WrapMode), style.WrapMode, true);
      // An empty value is passed because a check box carries no text.
      page.TextAlignment = RenderHelpers.GetTextAlign(style.TextAlign, string.Empty);

      const VerticalTextAlignment vAlign = VerticalTextAlignment.Middle;
      page.VerticalTextAlignment = vAlign;

      var borderColor = RenderHelpers.GetColor(style.DefaultBorderColor);
      var borderStyle = GetBorderStyle(style.DefaultBorderStyle);

      page.PenStyle = PenStyles.Solid;
      page.PenWidth = 2;

      var checkstyle = (InputCheckStyle)System.Enum.Parse(typeof(InputCheckStyle), drawInputItem.CheckStyle.ToString(), true);

      // The font size comes from the page font that the base call has just set.
      page.DrawCheckBoxInputField(bounds, drawInputItem.FieldName, drawInputItem.ReadOnly, drawInputItem.Required, borderStyle, (float)style.DefaultBorderWidth.ToPoints(), borderColor, drawInputItem.Checked, page.Font.Size, checkstyle);
    }
  }
}
