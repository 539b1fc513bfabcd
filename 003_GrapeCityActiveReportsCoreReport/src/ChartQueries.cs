using System.Linq;
using Classic = GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Questions about a classic chart that its conversion asks: its kind, its orientation and its value scale.
	/// </summary>
	internal static class ChartQueries
	{
		/// <summary>Whether some series of the chart sets a type of its own (a combined chart).</summary>
		public static bool UsesSeriesType(Classic.Chart chart) => chart.ChartData.Any(series => series.Type != chart.Type);

		public static bool IsRadarChartType(Classic.Chart chart) => chart.Type == Classic.ChartType.Radar;

		/// <summary>Radar and polar charts draw on polar axes.</summary>
		public static bool IsPolarChartType(Classic.Chart chart) => chart.Type == Classic.ChartType.Radar || chart.Type == Classic.ChartType.Polar;

		/// <summary>Bar charts swap the axes: categories run up the side.</summary>
		public static bool IsRotated(Classic.Chart chart) => chart.Type == Classic.ChartType.Bar;

		/// <summary>A chart stacked to 100 percent shows its values as percentages.</summary>
		public static bool IsPercentageAxis(Classic.Chart chart) => chart.Subtype == Classic.ChartSubtype.Stacked100;
	}
}
