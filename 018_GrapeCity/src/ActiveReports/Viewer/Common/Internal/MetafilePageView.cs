using System;
using System.Drawing;
using System.Drawing.Imaging;
using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// A page view recorded once into a metafile, so its drawing stays vector; it plays the metafile from then on.
	/// </summary>
	internal sealed class MetafilePageView : CachedPageView
	{
		public MetafilePageView(GraphicsPageView source)
			: base(source)
		{
			using (var reference = new Bitmap(1, 1))
			using (var referenceGraphics = Graphics.FromImage(reference))
			{
				var hdc = referenceGraphics.GetHdc();
				try
				{
					var bounds = new RectangleF(0, 0, (float)source.Size.Width, (float)source.Size.Height);
					Metafile = new Metafile(hdc, bounds, MetafileFrameUnit.Inch, EmfType.EmfPlusDual);
				}
				finally
				{
					referenceGraphics.ReleaseHdc(hdc);
				}
			}
			using (var graphics = Graphics.FromImage(Metafile))
				source.Render(graphics);
		}

		/// <summary>
		/// The page's drawing.
		/// </summary>
		public Metafile Metafile { get; }

		public override void Render(Graphics graphics)
		{
			graphics.DrawImage(Metafile, 0, 0);
		}
	}
}
