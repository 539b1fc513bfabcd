using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A range a size legend lists: its title and the value it goes to.
	/// </summary>
	public class LegendRangeOption
	{
		public ExpressionInfo Title { get; set; }

		public double? To { get; set; }
	}
}
