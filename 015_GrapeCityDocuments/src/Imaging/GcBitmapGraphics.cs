using System.Drawing;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// Draws onto a GcBitmap in pixels, through a BitmapRenderer.
	/// </summary>
	public class GcBitmapGraphics : GcGraphics
	{
		private readonly GcBitmap bitmap;
		private readonly BitmapRenderer renderer;

		internal GcBitmapGraphics(GcBitmap bitmap)
		{
			this.bitmap = bitmap;
			renderer = new BitmapRenderer(bitmap);
		}

		public override float Resolution => bitmap.DpiX;

		protected override void FillShape(GraphicsPath path, Drawing.Brush brush, RectangleF bounds) => renderer.FillPath(path, brush, bounds);
	}
}
