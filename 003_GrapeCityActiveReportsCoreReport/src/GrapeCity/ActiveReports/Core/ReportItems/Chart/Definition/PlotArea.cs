/*
 * Holds the plot area's axes and style. The constructor seeds the style with the chart-wide
 * default padding and font size, so a new instance already carries them.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	public class PlotArea
	{

		public Collection<Axis> Axes { get; } = new Collection<Axis>();

		public Style Style { get; set; } = new Style();


		public PlotArea()
		{
			Style.SetPaddings(ChartDefaults.DefaultPadding);
			Style.FontSize = ChartDefaults.DefaultFontSize;
		}
	}
}
