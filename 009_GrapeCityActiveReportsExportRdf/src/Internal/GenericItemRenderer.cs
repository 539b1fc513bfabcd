using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws an item as a box: its background, then each side of its border on its own; the items inside
	/// it follow.
	/// </summary>
	internal class GenericItemRenderer : ControlRendererBase
	{
		public override ControlType GetControlType() => ControlType.Rectangle;

		public override void RenderContents(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			RenderBackground(context, area, page, bounds);
			RenderBorder(context, area, page, bounds);
		}

		/// <summary>
		/// Fills the bounds with the style's background colour, unless it is transparent.
		/// </summary>
		protected static void RenderBackground(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			var backColor = RenderHelpers.GetColor(area.GetStyle()?.BackgroundColor);
			if (backColor.A == 0)
				return;
			if (context.BackColor != backColor)
			{
				context.BackColor = backColor;
				page.BackColor = backColor;
			}
			page.FillRect(bounds);
		}
	}
}
