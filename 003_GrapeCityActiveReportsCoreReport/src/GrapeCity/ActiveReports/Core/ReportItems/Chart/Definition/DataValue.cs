using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A value of a data series: the expression that gives it and its caption.
	/// </summary>
	public class DataValue
	{
		public ExpressionInfo Value { get; set; }

		public ExpressionInfo Caption { get; set; }
	}
}
