using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// Draws onto a GcBitmap in pixels, through a BitmapRenderer: the graphics' Transform
	/// becomes the renderer's region transform, its inverse the brush transform, and pushed clips
	/// the renderer's clip region.
	/// </summary>
	public class GcBitmapGraphics : GcGraphics
	{
		private readonly GcBitmap bitmap;
		private readonly Stack<Region> clips = new Stack<Region>();

		internal GcBitmapGraphics(GcBitmap bitmap)
		{
			this.bitmap = bitmap;
			Renderer = new BitmapRenderer(bitmap);
			Resolution = bitmap.DpiX;
		}

		public BitmapRenderer Renderer { get; }

		protected override void FillShape(GraphicsPath path, Drawing.Brush brush, RectangleF bounds)
		{
			Renderer.regionTransform = Transform;
			Renderer.brushTransform = Matrix3x2.Invert(Transform, out var inverse) ? inverse : Matrix3x2.Identity;
			Renderer.FillPath(path, brush, bounds);
		}

		/// <summary>
		/// Draws the image stretched over rect, by filling rect with the image as a brush whose
		/// pixels are scaled to it.
		/// </summary>
		public override void DrawImage(GcBitmap image, RectangleF rect, RectangleF? clip, ImageAlign align)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			var path = new GraphicsPath();
			path.AddRectangle(rect);
			Renderer.regionTransform = Transform;
			var toImage = Matrix3x2.CreateTranslation(-rect.X, -rect.Y) * Matrix3x2.CreateScale(image.PixelWidth / rect.Width, image.PixelHeight / rect.Height);
			Renderer.brushTransform = (Matrix3x2.Invert(Transform, out var inverse) ? inverse : Matrix3x2.Identity) * toImage;
			Renderer.FillRegion(new Region(path), new ImageBrush(image), rect);
		}

		/// <summary>Paints the SVG document's drawing fitted into rect.</summary>
		public void DrawSvg(Svg.GcSvgDocument document, RectangleF rect) => Svg.SvgPainter.Paint(this, document, rect);

		/// <summary>A clip to the rectangle as the current Transform places it.</summary>
		public IClipRegion CreateClipRegion(RectangleF rect) => new ClipRegion(new Region(rect).Transformed(Transform));

		/// <summary>Narrows drawing to the clip, within any clip pushed before.</summary>
		public void PushClip(IClipRegion clip)
		{
			var region = ((ClipRegion)clip).Region;
			clips.Push(Renderer.clipRegion);
			Renderer.clipRegion = Renderer.clipRegion == null ? region.Clone() : Renderer.clipRegion.Clone().CombineWithRegion(region, RegionCombineMode.Intersect, Matrix3x2.Identity);
		}

		/// <summary>Goes back to the clip in force before the clip was pushed.</summary>
		public void PopClip(IClipRegion clip)
		{
			Renderer.clipRegion = clips.Pop();
		}

		private sealed class ClipRegion : IClipRegion
		{
			internal ClipRegion(Region region)
			{
				Region = region;
			}

			internal Region Region { get; }

			public void Dispose()
			{
			}
		}
	}
}
