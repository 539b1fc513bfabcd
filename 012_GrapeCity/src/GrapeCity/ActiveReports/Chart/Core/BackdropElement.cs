using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The fill behind the whole chart.
	/// </summary>
	internal sealed class BackdropElement
	{
		public Color Color { get; set; } = Color.White;
	}
}
