using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws a layout area (a page section or a report item) with its children on a page of the document.
	/// </summary>
	internal interface ISectionRenderer
	{
		void Render(RenderContext context, ILayoutArea area, Document.Section.Page page);
	}
}
