using System;
using System.Drawing;
using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// A page view drawn once into a bitmap at a given resolution; it draws that bitmap from then on.
	/// </summary>
	internal sealed class BitmapPageView : CachedPageView
	{
		public BitmapPageView(GraphicsPageView source, PointF resolution)
			: base(source)
		{
			var width = Math.Max(1, (int)Math.Ceiling(source.Size.Width * resolution.X));
			var height = Math.Max(1, (int)Math.Ceiling(source.Size.Height * resolution.Y));
			Bitmap = new Bitmap(width, height);
			Bitmap.SetResolution(resolution.X, resolution.Y);
			using (var graphics = Graphics.FromImage(Bitmap))
			{
				graphics.Clear(Color.White);
				source.Render(graphics);
			}
		}

		/// <summary>
		/// The page's drawing.
		/// </summary>
		public Bitmap Bitmap { get; }

		/// <summary>
		/// Draws the bitmap at the page's size in inches, whatever the surface's resolution.
		/// </summary>
		public override void Render(Graphics graphics)
		{
			graphics.DrawImage(Bitmap, 0, 0);
		}
	}
}
