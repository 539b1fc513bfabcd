using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using System.Drawing;
using DC = GrapeCity.ActiveReports.Document;
using DS = GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  /// <summary>
  /// Rendering of ReportItem(s) those should not be rendered into one document due to set device target.
  /// </summary>
  internal class NullRenderer : ControlRendererBase
  {

    /// <summary>
    /// Item kinds of Invalid type draw nothing.
    /// </summary>
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.Invalid;
    }

    /// <summary>
    /// Every stage is empty so neither the item, its contents nor its children appear on the page.
    /// </summary>
    public override void Render(RenderContext context, ILayoutArea area, DC.Section.Page page)
    {
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
    }

    public override void RenderChildren(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
    }
  }
}
