using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// One point of a series as renderers read it: its style.
	/// </summary>
	internal sealed class ChartItem
	{
		public ChartItem(SeriesElement style)
		{
			Style = style;
		}

		/// <summary>The point's style element.</summary>
		public SeriesElement Style;
	}
}
