/*
 * Draws barcode parts straight onto a report page canvas, turning twip coordinates from the
 * barcode renderer into page inches. The constructor switches the canvas to inch units through
 * PageUnitsScope, and Dispose restores the earlier units, so every drawing call must happen
 * between the two. Each shape is first rotated by the base transform and then scaled. Rectangles,
 * ellipses and text go through the canvas's own primitives. Polygons are wrapped in a small SVG
 * image placed over their bounding box. Pen, color and text settings live on the shared canvas, so
 * each method sets the ones it needs before drawing.
 */
using System;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Barcode;
using SizeF = System.Drawing.SizeF;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using Color = System.Drawing.Color;
using System.Linq;
using System.Text;
using System.Globalization;

namespace GrapeCity.ActiveReports.BarCodes.Drawing
{
	public sealed class PageDrawingDevice : DrawingDeviceBase, IDrawingDevice
	{
		private const int TwipsPerInch = 1440;
		/// <summary>
		/// Used only to scale polygons: 1440 twips become 96 pixels, which FillPolygon later
		/// divides by 96 to get 1 inch.
		/// </summary>
		private const int TwipsPerPixel = 15; // (TwipsPerInch / PixelsPerInch)
		private const int PixelsPerInch = 96;

		private readonly ITextLayoutService _textLayout;
		private readonly DrawCanvas _page;
		private readonly Font _font;
		private readonly Color _color;
		private readonly TextAlignment _captionAlignment;
		private readonly System.Drawing.PointF _offset;

		/// <summary>
		/// Restores the canvas's earlier units when disposed; set to null afterward so a second
		/// Dispose does not restore twice.
		/// </summary>
		private PageUnitsScope _updater;
		public PageDrawingDevice(
			ITextLayoutService textLayout,
			DrawCanvas page,
			TextAlignment captionAlignment,
			Font font,
			Color color,
			Direction direction,
			RectangleF bounds) : base(direction, bounds)
		{
			_textLayout = textLayout;
			_page = page;
			_font = font;
			_color = color;
			_captionAlignment = captionAlignment;
			_offset = bounds.Location;
			_updater = new PageUnitsScope(_page);
		}

		public SizeF MeasureString(string text)
		{
			// The layout size is taken as inches and multiplied by 1440, so a 0.5 inch wide
			// caption measures 720 twips.
			var layoutResult = _textLayout.Layout(text, _font, int.MaxValue, new TextLayoutParams());
			var size = layoutResult.Size;
			return new SizeF(size.Width * TwipsPerInch, size.Height * TwipsPerInch); // To twips
		}

		public void FillRectangle(RectangleF bounds)
		{
			_page.BackColor = _color;
			// Dividing by 1440 gives inches, which match the units PageUnitsScope set.
			_page.FillRect(RectangleFromTwips(RotateRectangle(bounds), TwipsPerInch, TwipsPerInch));
		}

		public void FillPolygon(PointF[] points)
		{
			// Points go from twips to 96-DPI pixels, so 1440 twips becomes 96. RotatePoints and
			// PointsFromTwips overwrite the caller's array in place.
			var twipsPoints = PointsFromTwips(RotatePoints(points), TwipsPerPixel, TwipsPerPixel);
			var bounds = new System.Drawing.RectangleF(twipsPoints[0].X, twipsPoints[0].Y, 0, 0);
			// Starting from a zero-size rectangle at the first point, each step unions in the next
			// point; ToList forces every step and Last holds the full bounding box. The array must
			// not be empty.
			bounds = twipsPoints.Select(p => bounds = System.Drawing.RectangleF.Union(bounds, new System.Drawing.RectangleF(p.X, p.Y, 0, 0))).ToList()
				.Last();

			//Where is no way to get svg string for document rendered, so as wprkaround 
			//we create are picture for the region and doraw it on the page.
			var pointsStringBuilder = new StringBuilder();
			// Points are written relative to the bounding box so the SVG starts at its own origin,
			// e.g. "0,0 12.5,0 12.5,40".
			pointsStringBuilder = twipsPoints.Select(p =>
				{
					if (pointsStringBuilder.Length > 0)
						pointsStringBuilder.Append(' ');
					pointsStringBuilder.Append((p.X - bounds.X).ToString("0.##", CultureInfo.InvariantCulture));
					pointsStringBuilder.Append(',');
					pointsStringBuilder.Append((p.Y - bounds.Y).ToString("0.##", CultureInfo.InvariantCulture));
					return pointsStringBuilder;
				}).ToList()
				.Last();

			// BitConverter gives "FF-00-80" for red 255, green 0, blue 128, and removing the
			// dashes gives "#FF0080".
			var fillColor = $"#{BitConverter.ToString(new[] { _color.R, _color.G, _color.B }).Replace("-", string.Empty)}";
			// Alpha 128 gives 0.50196, which formats as "0.5".
			var fillOpacity = ((float)_color.A / 255f).ToString("0.##", CultureInfo.InvariantCulture);

			var svg =
				"<?xml version='1.0' encoding='utf-8'?>" +
				$"<svg version='1.1' xmlns='http://www.w3.org/2000/svg' width='{bounds.Width.ToString(CultureInfo.InvariantCulture)}' height='{bounds.Height.ToString(CultureInfo.InvariantCulture)}'>" +
				$"<polygon points='{pointsStringBuilder.ToString()}' fill='{fillColor}' fill-opacity='{fillOpacity}' stroke='none' shape-rendering='crispEdges' />" +
				"</svg>";

			// Pixel values divided by 96 give inches for the canvas.
			_page.DrawSvg(bounds.X / 96f, bounds.Y / 96f, bounds.Width / 96f, bounds.Height / 96f, svg);
		}

		public void DrawEllipse(PointF center, float rx, float ry, float width)
		{
			var bounds = RectangleFromTwips(RotateRectangle(new RectangleF(center.X - rx, center.Y - ry, rx * 2, ry * 2)), TwipsPerInch, TwipsPerInch);
			_page.BackColor = System.Drawing.Color.Transparent;
			_page.ForeColor = _color;
			_page.PenStyle = PenStyles.Solid;
			// The width is divided by 10 and truncated to a short, so 25 becomes 2.
			_page.PenWidth = (short)(width / 10);
			_page.DrawEllipse(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}

		public void DrawString(string text, RectangleF bounds)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			var newBounds = RectangleFromTwips(RotateRectangle(bounds), TwipsPerInch, TwipsPerInch);
			_page.BackColor = System.Drawing.Color.Transparent;
			_page.Font = _font;
			_page.ForeColor = _color;
			_page.RightToLeft = false;
			_page.TextAlignment = _captionAlignment;
			_page.WrapMode = WrapMode.WordWrap;
			_page.CharacterSpacing = 0;
			_page.LineSpacing = 0;
			// An Angle of 90 gives (270 % 360) * 10 = 2700, so TextAngle is -2700. An Angle of 0
			// gives 0.
			_page.TextAngle = -(int)Math.Round((360f - Angle) % 360 * 10);
			_page.TextRenderHint = TextRenderHint.SystemDefault;
			_page.VerticalTextAlignment = VerticalTextAlignment.Top;
			_page.VerticalText = false;
			_page.DrawText(new string[] { text }, newBounds.Left, newBounds.Top, newBounds.Width, newBounds.Height);
			// Reset so later text on the shared canvas is not drawn rotated.
			_page.TextAngle = 0;
		}

		public override void Dispose()
		{
			_updater?.Dispose();
			_updater = null;
			base.Dispose();
		}

		private PointF[] RotatePoints(PointF[] points)
		{
			// Identity transforms are skipped. Otherwise the array passed in is changed in place.
			var transform = Transform;
			if (!transform.IsIdentity)
			{
				transform.TransformPoints(points);
			}
			return points;
		}

		private static PointF[] PointsFromTwips(PointF[] points, float twipsX, float twipsY)
		{
			for (int i = 0; i < points.Length; ++i)
			{
				points[i] = new PointF(points[i].X / twipsX, points[i].Y / twipsY);
			}
			return points;
		}

		private static RectangleF RectangleFromTwips(RectangleF bounds, float twipsX, float twipsY)
			=> new RectangleF(bounds.X / twipsX, bounds.Y / twipsY, bounds.Width / twipsX, bounds.Height / twipsY);

		private sealed class PageUnitsScope : IDisposable
		{
			private readonly DrawCanvas _page;
			private readonly Units _units;
			public PageUnitsScope(DrawCanvas page)
			{
				_page = page;
				_units = _page.Units;
				_page.Units = Units.Inches;
			}

			public void Dispose() => _page.Units = _units;
		}
	}
}
