using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Converts the bar settings of a legacy plot.
	/// </summary>
	internal static class BarConverter
	{
		/// <summary>A copy of the legacy settings; with none, the defaults of a new plot's settings.</summary>
		public static BarSettings Convert(BarSettings source)
		{
			if (source == null)
				return new PlotConfig().Bar;
			return new BarSettings
			{
				Width = source.Width,
				Overlap = source.Overlap,
				TopWidth = source.TopWidth,
				BottomWidth = source.BottomWidth,
				NeckHeight = source.NeckHeight
			};
		}
	}
}
