using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The header (or footer) of a chart: its title, style and horizontal alignment.
	/// </summary>
	public class HeaderFooter
	{
		public ExpressionInfo Title { get; set; }

		public Style Style { get; set; } = new Style();

		public HAlign HAlign { get; set; }
	}
}
