using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.ToC;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws nothing for a waiting text box whose item is not shown on the device rendered for.
	/// </summary>
	internal sealed class EmptyTextBoxRenderer : TextBoxRenderer
	{
		public override void Render(RenderContext context, ILayoutArea area, Page page, RectangleF bounds, ITextBox textBox, IBookmarkService bookmarkService)
		{
		}
	}
}
