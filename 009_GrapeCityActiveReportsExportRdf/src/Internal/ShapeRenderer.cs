/*
 * Draws the background and then, when the default border style draws a line, one rectangle stroked
 * in the default border colour (Black when none) and width. Per-side border values play no part
 * here.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws an item whose four sides share one border as a single rectangle with its background.
	/// </summary>
	internal sealed class ShapeRenderer : GenericItemRenderer
	{
		public override void RenderContents(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			RenderBackground(context, area, page, bounds);
			var style = area.GetStyle();
			// With no style, the pen style is None and the method returns, so the later reads of
			// style never meet null.
			var penStyle = RenderHelpers.GetPenStyle(style?.DefaultBorderStyle);
			if (penStyle == PenStyles.None)
				return;
			var color = RenderHelpers.GetColor(string.IsNullOrEmpty(style.DefaultBorderColor) ? "Black" : style.DefaultBorderColor);
			if (context.ForeColor != color)
			{
				context.ForeColor = color;
				page.ForeColor = color;
			}
			page.PenStyle = penStyle;
			page.PenWidth = RenderHelpers.GetPenWidth(style.DefaultBorderWidth);
			page.DrawRect(bounds);
		}
	}
}
