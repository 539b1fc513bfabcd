using System.Drawing;

namespace VELROVEX.ActiveReports.Chart.Win.Support
{
	/// <summary>Scales sizes laid out at 96 dpi to the screen's dpi.</summary>
	internal static class DpiHelper
	{
		public static Size ScaleSize(Size size)
		{
			using (var graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
				return new Size((int)(size.Width * graphics.DpiX / 96f), (int)(size.Height * graphics.DpiY / 96f));
		}
	}
}
