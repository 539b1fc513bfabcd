using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The tooltip of a data series' points: its text and the format of the values in it.
	/// </summary>
	public class DataToolTip
	{
		public ExpressionInfo Value { get; set; } = ExpressionInfo.EmptyString;

		public ExpressionInfo Format { get; set; }
	}
}
