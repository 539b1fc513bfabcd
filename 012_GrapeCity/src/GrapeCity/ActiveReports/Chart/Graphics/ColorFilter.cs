using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Turns colors to grays of the same brightness, for black-and-white devices.
	/// </summary>
	internal sealed class ColorFilter
	{
		public Color Apply(Color color)
		{
			int gray = (int)(color.R * 0.299 + color.G * 0.587 + color.B * 0.114 + 0.5);
			return Color.FromArgb(color.A, gray, gray, gray);
		}
	}
}
