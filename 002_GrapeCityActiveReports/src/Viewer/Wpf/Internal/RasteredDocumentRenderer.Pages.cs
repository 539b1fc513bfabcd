using System;
using System.Runtime.InteropServices;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
	internal partial class RasteredDocumentRenderer
	{
		/// <summary>
		/// The page of the base renderer, rasterized at the screen resolution times the zoom; a page that the base
		/// renderer does not draw through GDI+ is given as it is.
		/// </summary>
		public PageView RenderPage(int index, double zoom)
		{
			var page = _baseRenderer.RenderPage(index);
			return page is GraphicsPageView view ? CreatePageView(view, zoom) : page;
		}

		/// <summary>
		/// The GDI calls that give the rasterized page a bitmap of the screen's format.
		/// </summary>
		private static class DC
		{
			[DllImport("user32.dll")]
			public static extern IntPtr GetWindowDC(IntPtr hWnd);

			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);

			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

			[DllImport("gdi32.dll")]
			public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

			[DllImport("gdi32.dll")]
			public static extern bool DeleteDC(IntPtr hdc);

			[DllImport("gdi32.dll")]
			public static extern bool DeleteObject(IntPtr obj);
		}
	}
}
