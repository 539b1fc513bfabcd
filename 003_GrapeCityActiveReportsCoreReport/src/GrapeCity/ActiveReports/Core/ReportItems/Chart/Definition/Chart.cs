using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A chart report item: its palette, header, plots and plot area (the classic chart converts to it).
	/// </summary>
	public class Chart : DataRegion
	{
		public ChartPalette Palette { get; set; }

		/// <summary>The colors of the Custom palette.</summary>
		public List<ExpressionInfo> CustomPalette { get; } = new List<ExpressionInfo>();

		public HeaderFooter Header { get; set; } = new HeaderFooter();

		public List<Plot> Plots { get; } = new List<Plot>();

		public PlotArea PlotArea { get; set; } = new PlotArea();
	}
}
