/*
 * Gives the controls of a section a drawing surface that passes everything to one page of a
 * section document. Every property and every drawing and clip call goes straight to the wrapped
 * page. The page turns each setting and each drawing into a drawing item and appends it in call
 * order. The page's current settings are shared state, so a control must set font, colours, pen
 * and text options before the drawing calls that use them. Clip calls come in pairs: SaveClip
 * before the intersections, RestoreClip after them.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using DrawingImage = GrapeCity.ActiveReports.Document.Drawing.Image;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// A canvas that draws on a page of a section document, for the controls of a section: what it draws and
	/// sets goes to the page.
	/// </summary>
	public class DrawCanvas
	{
		/// <summary>
		/// Cast once in the constructor. Every member below reads or writes this page, so the
		/// canvas keeps no drawing state of its own.
		/// </summary>
		private readonly Page _page;

		/// <summary>
		/// Creates a canvas that draws on the page (a page of a section document).
		/// </summary>
		public DrawCanvas(DeviceInfo deviceInfo, ITextLayoutService textLayout, IImageConverterService imageConverter, Core.Document.Page page)
		{
			DeviceInfo = deviceInfo;
			TextLayout = textLayout;
			ImageConverter = imageConverter;
			// This explicit cast throws InvalidCastException for a page that is not a section
			// Page. A null page passes here and fails only at the first use.
			_page = (Page)page;
		}

		/// <summary>
		/// These three services are only held for callers; nothing in this class reads them.
		/// </summary>
		public DeviceInfo DeviceInfo { get; }
		public ITextLayoutService TextLayout { get; }
		public IImageConverterService ImageConverter { get; }

		/// <summary>
		/// Each setter below goes to the page, which stores the value and appends a setting item
		/// even when the value is unchanged. Items are read in order, so set these before the
		/// drawing that should use them.
		/// </summary>
		public Units Units { get => _page.Units; set => _page.Units = value; }
		public Color BackColor { get => _page.BackColor; set => _page.BackColor = value; }
		public Color ForeColor { get => _page.ForeColor; set => _page.ForeColor = value; }
		public DrawingFont Font { get => _page.Font; set => _page.Font = value; }
		public PenStyles PenStyle { get => _page.PenStyle; set => _page.PenStyle = value; }
		public short PenWidth { get => _page.PenWidth; set => _page.PenWidth = value; }
		public TextAlignment TextAlignment { get => _page.TextAlignment; set => _page.TextAlignment = value; }
		public VerticalTextAlignment VerticalTextAlignment { get => _page.VerticalTextAlignment; set => _page.VerticalTextAlignment = value; }
		public WrapMode WrapMode { get => _page.WrapMode; set => _page.WrapMode = value; }
		public int TextAngle { get => _page.TextAngle; set => _page.TextAngle = value; }
		public float CharacterSpacing { get => _page.CharacterSpacing; set => _page.CharacterSpacing = value; }
		public float LineSpacing { get => _page.LineSpacing; set => _page.LineSpacing = value; }
		public bool RightToLeft { get => _page.RightToLeft; set => _page.RightToLeft = value; }
		public bool VerticalText { get => _page.VerticalText; set => _page.VerticalText = value; }
		public TextRenderHint TextRenderHint { get => _page.TextRenderHint; set => _page.TextRenderHint = value; }

		public void DrawText(string[] lines, float x, float y, float width, float height) => _page.DrawText(lines, x, y, width, height);
		public void DrawRect(RectangleF bounds) => _page.DrawRect(bounds);
		public void FillRect(RectangleF bounds) => _page.FillRect(bounds);
		public void FillRect(float x, float y, float width, float height) => _page.FillRect(x, y, width, height);
		public void DrawEllipse(float x, float y, float width, float height) => _page.DrawEllipse(x, y, width, height);
		public void DrawEllipseDoubleLine(float x, float y, float width, float height) => _page.DrawEllipseDoubleLine(x, y, width, height);
		/// <summary>
		/// The page draws a corner radius smaller than minRadius as square: a topLeft of 0.05 with
		/// a minRadius of 0.1 becomes 0, while 0.2 stays 0.2.
		/// </summary>
		public void DrawRoundRect(float x, float y, float width, float height, float topLeft, float topRight, float bottomLeft, float bottomRight, float minRadius)
			=> _page.DrawRoundRect(x, y, width, height, topLeft, topRight, bottomLeft, bottomRight, minRadius);
		public void DrawRoundRectDoubleLine(float x, float y, float width, float height, float topLeft, float topRight, float bottomLeft, float bottomRight, float minRadius)
			=> _page.DrawRoundRectDoubleLine(x, y, width, height, topLeft, topRight, bottomLeft, bottomRight, minRadius);
		public void DrawImage(DrawingImage image, float x, float y, float width, float height, string hyperlink, string toolTip, string alternateText)
			=> _page.DrawImage(image, x, y, width, height, hyperlink, toolTip, alternateText);
		public void DrawImage(DrawingImage image, RectangleF bounds, string hyperlink, string toolTip, string alternateText)
			=> _page.DrawImage(image, bounds, hyperlink, toolTip, alternateText);
		public void DrawSvg(float x, float y, float width, float height, string svg) => _page.DrawSvg(x, y, width, height, svg);
		/// <summary>
		/// Pair this with RestoreClip. The page counts IntersectClip calls since the last save, and
		/// RestoreClip appends one pop item per counted intersection. For example, SaveClip, two
		/// IntersectClip calls, then RestoreClip adds two pops and brings back the outer count.
		/// </summary>
		public void SaveClip() => _page.SaveClip();
		public void RestoreClip() => _page.RestoreClip();
		public void IntersectClip(float x, float y, float width, float height) => _page.IntersectClip(x, y, width, height);
		public void IntersectClip(RectangleF rectangle) => _page.IntersectClip(rectangle);
	}
}
