using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A line of a legend: a color mark and a text.
	/// </summary>
	internal class LegendEntry
	{
		public string Text { get; set; }

		public Color Color { get; set; }
	}
}
