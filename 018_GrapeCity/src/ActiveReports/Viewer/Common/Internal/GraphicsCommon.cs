using System;
using System.Drawing;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// Facts about the GDI+ surfaces the viewer draws on.
	/// </summary>
	internal static class GraphicsCommon
	{
		private static readonly Lazy<PointF> _screenResolution = new Lazy<PointF>(() =>
		{
			// With no screen to ask (no display), the usual 96 dots per inch.
			try
			{
				using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
					return new PointF(graphics.DpiX, graphics.DpiY);
			}
			catch (Exception)
			{
				return new PointF(96, 96);
			}
		});

		/// <summary>
		/// Dots per inch of the screen, across and down.
		/// </summary>
		public static PointF ScreenResolution => _screenResolution.Value;
	}
}
