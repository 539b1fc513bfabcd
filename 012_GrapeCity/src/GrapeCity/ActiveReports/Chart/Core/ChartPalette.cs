using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The colors series take by their place when they have none of their own.
	/// </summary>
	internal static class ChartPalette
	{
		private static readonly Color[] colors =
		{
			Color.FromArgb(0, 102, 204), Color.FromArgb(220, 50, 32), Color.FromArgb(60, 160, 60),
			Color.FromArgb(240, 160, 0), Color.FromArgb(130, 60, 170), Color.FromArgb(0, 160, 170)
		};

		public static Color GetColor(ColorPalette palette, int index)
		{
			return colors[index % colors.Length];
		}
	}
}
