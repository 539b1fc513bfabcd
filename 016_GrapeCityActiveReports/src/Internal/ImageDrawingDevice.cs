/*
 * Rasterizes barcode shapes into an in-memory 192-DPI bitmap and places it on the report page only
 * when disposed. The bitmap covers the rotated device bounds. Each shape is rotated, moved by the
 * bitmap's origin and scaled from twips to bitmap pixels. Captions skip the bitmap and go straight
 * to the canvas through a PageDrawingDevice, so text appears on the page before the image does.
 * Dispose encodes the bitmap as PNG and draws it at the bounds converted to inches.
 */
using System;
using System.IO;
using System.Numerics;
using GrapeCity.ActiveReports.BarCodes;
using GrapeCity.ActiveReports.BarCodes.Drawing;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Barcode;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using SizeF = System.Drawing.SizeF;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using Color = System.Drawing.Color;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class ImageDrawingDevice : DrawingDeviceBase, IDrawingDevice
	{
		private const int TwipsPerInch = 1440;

		private readonly ITextLayoutService _textLayout;
		private readonly DrawCanvas _page;
		private readonly Document.Drawing.Font _font;
		private readonly Color _color;
		private readonly TextAlignment _captionAlignment;
		private readonly RectangleF _imageBounds;
		private readonly GcBitmap _imageCache;
		private readonly GcGraphics _graphicsCache;
		//Needed for drawing strings.
		private readonly PageDrawingDevice _pageDrawingCache;

		public ImageDrawingDevice(
			ITextLayoutService textLayout,
			DrawCanvas page,
			TextAlignment captionAlignment,
			Document.Drawing.Font font,
			Color color,
			Direction direction,
			RectangleF bounds) : base(direction, bounds)
		{
			_textLayout = textLayout;
			_page = page;
			_font = font;
			_color = color;
			_captionAlignment = captionAlignment;
			// Bitmap coordinates are measured from this rotated rectangle's top-left corner.
			_imageBounds = RotateRectangle(bounds);
			// 2880 twips wide is 2 inches, which gives a width of 2 * 192 = 384 pixels. Ceiling
			// rounds any partial pixel up.
			_imageCache = new GcBitmap(
				(int)Math.Ceiling(_imageBounds.Width / TwipsPerInch * 192f),
				(int)Math.Ceiling(_imageBounds.Height / TwipsPerInch * 192f),
				false, 192f, 192f, false);
			_imageCache.ApplyLicenseKey("YOUR_LICENSE_KEY");
			_graphicsCache = _imageCache.CreateGraphics(Color.Transparent);
			// Creating this device switches the canvas to inch units, which the image placement in
			// Dispose relies on.
			_pageDrawingCache = new PageDrawingDevice(textLayout, page, captionAlignment, font, color, direction, bounds);
		}

		public SizeF MeasureString(string text)
		{
			var layoutResult = _textLayout.Layout(text, _font, int.MaxValue, new TextLayoutParams());
			var size = layoutResult.Size;
			return new SizeF(size.Width * TwipsPerInch, size.Height * TwipsPerInch); // To twips
		}

		public void FillRectangle(RectangleF bounds)
		{
			bounds = RotateRectangle(bounds);
			// The divisor is 1440 / 192 = 7.5, so a bar 1440 twips from the image origin starts at
			// pixel 192.
			_graphicsCache.FillRectangle(RectangleFromTwips(
				new RectangleF(bounds.X - _imageBounds.X, bounds.Y - _imageBounds.Y, bounds.Width, bounds.Height),
				TwipsPerInch / _graphicsCache.Resolution, TwipsPerInch / _graphicsCache.Resolution), new SolidBrush(_color));
		}

		public void FillPolygon(PointF[] bounds)
		{
			// A copy is used so the caller's array is not transformed.
			var points = new PointF[bounds.Length];
			Array.Copy(bounds, points, bounds.Length);

			var transform = Transform;
			if (!transform.IsIdentity)
			{
				transform.TransformPoints(points);
			}

			for (int i = 0; i < points.Length; ++i)
			{
				//Apply some offset
				points[i] = new PointF(
					(points[i].X - _imageBounds.X) / TwipsPerInch * _graphicsCache.Resolution,
					(points[i].Y - _imageBounds.Y) / TwipsPerInch * _graphicsCache.Resolution);
			}

			// With Alternate (even-odd) fill, areas covered twice by a self-crossing outline stay
			// unfilled.
			_graphicsCache.FillPolygon(points, new SolidBrush(_color), FillMode.Alternate);
		}

		public void DrawEllipse(PointF center, float rx, float ry, float width)
		{
			var bounds = RotateRectangle(new RectangleF(center.X - rx, center.Y - ry, rx * 2, ry * 2));
			_graphicsCache.DrawEllipse(RectangleFromTwips(
				new RectangleF(bounds.X - _imageBounds.X, bounds.Y - _imageBounds.Y, bounds.Width, bounds.Height),
				TwipsPerInch / _graphicsCache.Resolution, TwipsPerInch / _graphicsCache.Resolution), new Pen(_color, width / TwipsPerInch * _graphicsCache.Resolution));
		}

		public void DrawString(string text, RectangleF bounds)
		{
			if (string.IsNullOrEmpty(text) || bounds.IsEmpty)
			{
				return;
			}

			// Text is drawn straight on the canvas rather than into the bitmap.
			_pageDrawingCache.DrawString(text, bounds);
		}

		public override void Dispose()
		{
			_graphicsCache.Dispose();
			var stream = new MemoryStream();
			_imageCache.SaveAsPng(stream);
			_imageCache.Dispose();
			// Rewinding is needed because SaveAsPng leaves the position at the end and FromStream
			// reads from the current position.
			stream.Position = 0;
			// 1440 twips per inch matches the canvas's inch units, so the image lands exactly over
			// the rotated bounds.
			_page.DrawImage(Document.Drawing.Image.FromStream(stream), RectangleFromTwips(_imageBounds, TwipsPerInch, TwipsPerInch), "", "", "");
		}

		private static RectangleF RectangleFromTwips(RectangleF bounds, float twipsX, float twipsY)
		=> new RectangleF(bounds.X / twipsX, bounds.Y / twipsY, bounds.Width / twipsX, bounds.Height / twipsY);
	}
}
