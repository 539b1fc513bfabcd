using System;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing.Internal;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Draws shapes onto a surface in its own units. Outlines are stroked by filling the shape
	/// their lines cover, so every drawing ends in FillShape.
	/// </summary>
	public abstract class GcGraphics : IDisposable
	{
		/// <summary>Dots per inch of the surface.</summary>
		public float Resolution { get; set; } = 96f;

		public InterpolationMode InterpolationMode { get; set; }

		/// <summary>From the graphics' units to the surface's.</summary>
		public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

		/// <summary>Fills the path with the brush, laying the brush over bounds.</summary>
		protected abstract void FillShape(GraphicsPath path, Brush brush, RectangleF bounds);

		/// <summary>
		/// Draws the image stretched over rect.
		/// </summary>
		public abstract void DrawImage(Imaging.GcBitmap image, RectangleF rect, RectangleF? clip, ImageAlign align);

		public IPath CreatePath() => new GraphicsPath();

		public void FillRectangle(RectangleF rect, Brush brush)
		{
			var path = new GraphicsPath();
			path.AddRectangle(rect);
			FillShape(path, brush, rect);
		}

		public void FillRectangle(RectangleF rect, Color color) => FillRectangle(rect, new SolidBrush(color));

		public void FillEllipse(RectangleF rect, Color color) => FillEllipse(rect, new SolidBrush(color));

		public void FillPolygon(PointF[] points, Color color) => FillPolygon(points, new SolidBrush(color), FillMode.Alternate);

		public void FillEllipse(RectangleF rect, Brush brush)
		{
			var path = new GraphicsPath();
			path.AddEllipse(rect);
			FillShape(path, brush, rect);
		}

		public void FillPolygon(PointF[] points, Brush brush, FillMode fillMode)
		{
			var path = new GraphicsPath { FillMode = fillMode };
			path.AddPolygon(points);
			FillShape(path, brush, StrokeOutline.Bounds(path));
		}

		public void FillPath(IPath path, Brush brush)
		{
			var graphicsPath = (GraphicsPath)path;
			FillShape(graphicsPath, brush, StrokeOutline.Bounds(graphicsPath));
		}

		public void DrawRectangle(RectangleF rect, Color color, float width, DashStyle dashStyle)
		{
			var path = new GraphicsPath();
			path.AddRectangle(rect);
			DrawPath(path, color, width, dashStyle);
		}

		public void DrawEllipse(RectangleF rect, Color color, float width, DashStyle dashStyle)
		{
			var path = new GraphicsPath();
			path.AddEllipse(rect);
			DrawPath(path, color, width, dashStyle);
		}

		public void DrawEllipse(RectangleF rect, Color color, float width = 1f) => DrawEllipse(rect, color, width, DashStyle.Solid);

		public void DrawEllipse(RectangleF rect, Pen pen) => DrawEllipse(rect, pen.Color, pen.Width, pen.DashStyle);

		public void DrawPath(IPath path, Color color, float width, DashStyle dashStyle)
		{
			var stroke = StrokeOutline.Build((GraphicsPath)path, width, dashStyle);
			using (var brush = new SolidBrush(color))
				FillShape(stroke, brush, StrokeOutline.Bounds(stroke));
		}

		/// <summary>
		/// Draws the laid-out text with its top left at origin, each word in its run's colour.
		/// </summary>
		public void DrawTextLayout(Text.TextLayout layout, PointF origin)
		{
			foreach (var fragment in layout.Fragments)
			{
				var path = GlyphOutline.Of(fragment, origin);
				using (var brush = new SolidBrush(fragment.Format.ForeColor))
					FillShape(path, brush, StrokeOutline.Bounds(path));
			}
		}

		public virtual void Dispose()
		{
		}
	}
}
