using System;
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// Represent a drawing surface on a particular page.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class GraphicsPageView : PageView, IGraphicsRenderer
	{
		/// <summary>
		/// Resolution of screen used to freeze static graphics.
		/// </summary>
		public static PointF ScreenResolution => GraphicsCommon.ScreenResolution;

		/// <summary>
		/// Constructs view instance.
		/// </summary>
		/// <param name="device">Kind of the output device.</param>
		protected GraphicsPageView(DeviceKind device)
			: base(device)
		{
		}

		/// <summary>
		/// Returns new object of a grafic page view suitable for caching it.
		/// </summary>
		/// <param name="format">Format to be used to save cached view instance.</param>
		/// <returns>An instance of new grafic page view in the specified format.</returns>
		public override CachedPageView AsCachable(GrapeCity.Viewer.Common.Implementation.CacheFormat format)
		{
			switch (format)
			{
				case GrapeCity.Viewer.Common.Implementation.CacheFormat.Metafile:
					return new MetafilePageView(this);
				case GrapeCity.Viewer.Common.Implementation.CacheFormat.Bitmap:
					// Bitmap caches are rasterized at the screen resolution, while metafile caches
					// keep vector output.
					return new BitmapPageView(this, ScreenResolution);
			}
			// Any format other than Metafile or Bitmap is rejected.
			throw new NotImplementedException("Caching for this format is not implemented");
		}
		
		/// <summary>
		/// Renders grafic object to output device.
		/// </summary>
		/// <param name="graphics">A graphics object of the output device.</param>
		public abstract void Render(Graphics graphics);
	}
}
