/*
 * Describes a chart label placed by X and Y offsets, with its own style and a text expression that
 * starts empty.
 */
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	public class CustomLabel
	{
		public Length OffsetX { get; set; }

		public Length OffsetY { get; set; }

		public Style Style { get; set; } = new Style();

		public ExpressionInfo Text { get; set; } = ExpressionInfo.EmptyString;
	}
}
