namespace GrapeCity.ActiveReports.Framework.Implementation
{
	/// <summary>
	/// The viewer model's sizes, rectangles and colors as WPF's; <see cref="ToWpfRenderSystem"/> turns inches into
	/// WPF's units (1/96 inch).
	/// </summary>
	internal static class WpfConversions
	{
		private const double WpfUnitsPerInch = 96;

		public static System.Windows.Size ToWpfSystem(this GrapeCity.Viewer.Common.Size size) => new System.Windows.Size(size.Width, size.Height);

		public static System.Windows.Rect ToWpfSystem(this GrapeCity.Viewer.Common.Rect rect) => new System.Windows.Rect(rect.Left, rect.Top, rect.Width, rect.Height);

		public static System.Windows.Media.Color ToWpfSystem(this System.Drawing.Color color) => System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

		public static System.Windows.Rect ToWpfRenderSystem(this System.Windows.Rect rect) =>
			rect.IsEmpty ? rect : new System.Windows.Rect(rect.X * WpfUnitsPerInch, rect.Y * WpfUnitsPerInch, rect.Width * WpfUnitsPerInch, rect.Height * WpfUnitsPerInch);
	}
}
