/*
 * Builds bar and funnel shape options from chart bar settings, turning missing or NaN numbers into
 * null so the library uses its own values. GetBarOption maps an IBarSettings directly.
 * GetPlotBarOption reads the plot's configured bar settings, except for gauge plots, which get
 * fixed defaults.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class BarOptionBuilder
	{
		/// <summary>
		/// Precondition: settings must not be null, since each test reads a property of settings
		/// before the null-conditional copy. Each of the five fields follows the same rule, e.g. a
		/// Width of NaN becomes null and 0.8 stays 0.8.
		/// </summary>
		public static FunnelOptions GetBarOption(IBarSettings settings)
		{
			return new FunnelOptions
			{
				bottomWidth = settings.BottomWidth == null || double.IsNaN(settings.BottomWidth.Value)
					? (double?)null
					: settings?.BottomWidth,
				neckHeight = settings.NeckHeight == null || double.IsNaN(settings.NeckHeight.Value)
					? (double?)null
					: settings?.NeckHeight,
				topWidth = settings.TopWidth == null || double.IsNaN(settings.TopWidth.Value)
					? (double?)null
					: settings?.TopWidth,
				width = settings.Width == null || double.IsNaN(settings.Width.Value)
					? (double?)null
					: settings?.Width,
				overlap = settings.Overlap == null || double.IsNaN(settings.Overlap.Value)
					? (double?)null
					: settings?.Overlap,
			};
		}

		public static BarChartOptions GetPlotBarOption(IPlot plot)
		{
			var barSettings = plot.Config.Bar;
			// Every plot type other than Gauge copies its configured values with the same
			// missing-or-NaN rule.
			if (plot.Definition.Type != PlotType.Gauge)
			{
				return new BarChartOptions
				{
					bottomWidth = barSettings.BottomWidth == null || double.IsNaN(barSettings.BottomWidth.Value)
						? (double?)null
						: barSettings?.BottomWidth,
					neckHeight = barSettings.NeckHeight == null || double.IsNaN(barSettings.NeckHeight.Value)
						? (double?)null
						: barSettings?.NeckHeight,
					topWidth = barSettings.TopWidth == null || double.IsNaN(barSettings.TopWidth.Value)
						? (double?)null
						: barSettings?.TopWidth,
					width = barSettings.Width == null || double.IsNaN(barSettings.Width.Value)
						? (double?)null
						: barSettings?.Width,
					overlap = barSettings.Overlap == null || double.IsNaN(barSettings.Overlap.Value)
						? (double?)null
						: barSettings?.Overlap,
				};
			}
			// Gauge plots ignore the configured bar settings and always get widths of 0.55 with
			// neck height and overlap of 1.
			BarSettings defaultBarSettings = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.BarSettings()
			{
				BottomWidth = 0.55,
				NeckHeight = 1,
				Overlap = 1,
				TopWidth = 0.55,
				Width = 0.55
			};
			return new BarChartOptions
			{
				bottomWidth = defaultBarSettings.BottomWidth,
				neckHeight = defaultBarSettings.NeckHeight,
				topWidth = defaultBarSettings.TopWidth,
				width = defaultBarSettings.Width,
				overlap = defaultBarSettings.Overlap
			};
		}
	}
}
