using System;
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.ToC;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws a text box: its background, its text in the style's font, colour and alignment inside the
	/// padding (one line per line of the value; the page wraps them by its wrap mode), then its border.
	/// </summary>
	internal class TextBoxRenderer : StyledRendererBase
	{
		public override ControlType GetControlType() => ControlType.TextBox;

		public override void RenderContents(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			base.RenderContents(context, area, page, bounds);
			var style = area.GetStyle();
			if (page.BackColor.A != 0)
				page.FillRect(bounds);
			var textBox = area.ReportItem as ITextBox;
			var text = textBox?.ContentValue;
			if (!string.IsNullOrEmpty(text))
			{
				page.TextAlignment = RenderHelpers.GetTextAlign(style.TextAlign, textBox.Value);
				page.VerticalTextAlignment = style.VerticalAlign == "Middle" ? VerticalTextAlignment.Middle
					: style.VerticalAlign == "Bottom" ? VerticalTextAlignment.Bottom : VerticalTextAlignment.Top;
				page.WrapMode = style.WrapMode == "NoWrap" ? WrapMode.NoWrap : WrapMode.WordWrap;
				var textBounds = bounds;
				RenderHelpers.ApplyPadding(style, ref textBounds);
				page.DrawText(text.Replace("\r\n", "\n").Split('\n'), textBounds.X, textBounds.Y, textBounds.Width, textBounds.Height);
			}
			RenderBorder(context, area, page, bounds);
		}

		/// <summary>
		/// Draws a text box whose drawing waited until every page existed, in its bounds on the page.
		/// </summary>
		public virtual void Render(RenderContext context, ILayoutArea area, Page page, RectangleF bounds, ITextBox textBox, IBookmarkService bookmarkService)
		{
			page.AddControlInfo(GetControlType(), bounds);
			RenderContents(context, area, page, bounds);
		}
	}
}
