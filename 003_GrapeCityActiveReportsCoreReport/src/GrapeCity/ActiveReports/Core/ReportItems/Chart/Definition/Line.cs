using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A line's style, width and color as the chart definition gives them; each may be an expression.
	/// </summary>
	public class Line
	{
		public ExpressionInfo Style { get; set; }

		public ExpressionInfo Width { get; set; }

		public ExpressionInfo Color { get; set; }
	}
}
