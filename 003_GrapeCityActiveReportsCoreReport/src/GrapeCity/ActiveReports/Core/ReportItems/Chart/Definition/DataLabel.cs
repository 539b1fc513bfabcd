using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The label of a data series' points: its text, where it stands, its offset, style and connecting line.
	/// </summary>
	public class DataLabel
	{
		public ExpressionInfo Value { get; set; } = ExpressionInfo.EmptyString;

		public TextPosition TextPosition { get; set; }

		public LinePosition LinePosition { get; set; }

		public double Offset { get; set; }

		public Style Style { get; set; } = new Style();

		public Line ConnectingLineStyle { get; set; } = new Line();
	}
}
