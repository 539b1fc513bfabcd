/*
 * Describes a gauge-style pointer: needle and pin widths, a style whose background starts as
 * black, and an End expression that starts empty.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	public class Pointer
	{
		public Length NeedleWidth { get; set; }

		public Length NeedlePinWidth { get; set; }

		public Style Style { get; set; } = new Style { BackgroundColor = "Black" };

		public ExpressionInfo End { get; set; } = ExpressionInfo.EmptyString;
	}
}
