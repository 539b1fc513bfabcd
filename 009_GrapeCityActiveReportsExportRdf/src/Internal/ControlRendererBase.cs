using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Base of the renderers of report items: it marks the item's area on the page, draws the item, then its
	/// child areas.
	/// </summary>
	internal abstract partial class ControlRendererBase : ISectionRenderer
	{
		/// <summary>
		/// Gets the kind of control the item is marked as on the page.
		/// </summary>
		public abstract ControlType GetControlType();

		/// <summary>
		/// Draws the item itself in its bounds (inches on the page).
		/// </summary>
		public abstract void RenderContents(RenderContext context, ILayoutArea area, Page page, RectangleF bounds);

		/// <inheritdoc/>
		public virtual void Render(RenderContext context, ILayoutArea area, Page page)
		{
			if (RenderHelpers.IsHidden(area))
				return;
			var bounds = RenderHelpers.GetBounds(area);
			page.AddControlInfo(GetControlType(), bounds);
			RenderContents(context, area, page, bounds);
			RenderChildren(context, area, page, bounds);
		}

		/// <summary>
		/// Draws the child areas of the item, each with the renderer of its item.
		/// </summary>
		public virtual void RenderChildren(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			foreach (var child in area.Children)
				ReportItemRenderers.GetReportItemRenderer(child.ReportItem, context.Target).Render(context, child, page);
		}

		/// <summary>
		/// Draws each side of the item's border with its own style, colour and width, or the default ones where
		/// the side has none; a side of no style is not drawn.
		/// </summary>
		protected static void RenderBorder(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			var style = area.GetStyle();
			if (style == null)
				return;
			RenderSide(context, page, Or(style.LeftBorderStyle, style.DefaultBorderStyle), Or(style.LeftBorderColor, style.DefaultBorderColor), Side(style.LeftBorderWidth, style.DefaultBorderWidth),
				bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
			RenderSide(context, page, Or(style.TopBorderStyle, style.DefaultBorderStyle), Or(style.TopBorderColor, style.DefaultBorderColor), Side(style.TopBorderWidth, style.DefaultBorderWidth),
				bounds.Left, bounds.Top, bounds.Right, bounds.Top);
			RenderSide(context, page, Or(style.RightBorderStyle, style.DefaultBorderStyle), Or(style.RightBorderColor, style.DefaultBorderColor), Side(style.RightBorderWidth, style.DefaultBorderWidth),
				bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
			RenderSide(context, page, Or(style.BottomBorderStyle, style.DefaultBorderStyle), Or(style.BottomBorderColor, style.DefaultBorderColor), Side(style.BottomBorderWidth, style.DefaultBorderWidth),
				bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
		}

		private static string Or(string side, string byDefault) => string.IsNullOrEmpty(side) ? byDefault : side;

		private static Length Side(Length side, Length byDefault) => side.IsUndefined ? byDefault : side;

		private static void RenderSide(RenderContext context, Page page, string borderStyle, string borderColor, Length width, float x1, float y1, float x2, float y2)
		{
			var penStyle = RenderHelpers.GetPenStyle(borderStyle);
			if (penStyle == PenStyles.None)
				return;
			var color = RenderHelpers.GetColor(Or(borderColor, "Black"));
			if (context.ForeColor != color)
			{
				context.ForeColor = color;
				page.ForeColor = color;
			}
			page.PenStyle = penStyle;
			page.PenWidth = RenderHelpers.GetPenWidth(width);
			if (string.Equals(borderStyle, "Double", System.StringComparison.OrdinalIgnoreCase))
				page.DrawDoubleLine(x1, y1, x2, y2);
			else
				page.DrawLine(x1, y1, x2, y2);
		}
	}
}
