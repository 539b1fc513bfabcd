using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A plot of the legacy chart definition: its name and type, its settings and the encodings that bind its data.
	/// </summary>
	internal class LegacyChartPlot
	{
		public string Name { get; set; }

		public LegacyPlotKind Type { get; set; }

		public LegacyDef.PlotChartType PlotChartType { get; set; }

		public LegacyPlotConfig Config { get; set; } = new LegacyPlotConfig();

		public LegacyEncodings Encodings { get; set; } = new LegacyEncodings();
	}
}
