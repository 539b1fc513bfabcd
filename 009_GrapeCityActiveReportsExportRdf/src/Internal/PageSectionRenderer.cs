using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws a page section (header, body or footer): the section has no item of its own, only the items
	/// placed in it.
	/// </summary>
	internal sealed class PageSectionRenderer : ISectionRenderer
	{
		public void Render(RenderContext context, ILayoutArea area, Document.Section.Page page)
		{
			foreach (var child in area.Children)
				ReportItemRenderers.GetReportItemRenderer(child.ReportItem, context.Target).Render(context, child, page);
		}
	}
}
