using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The legend of the shapes a plot gives its points, drawn in one icon color.
	/// </summary>
	public class ShapeLegendSeries : LegendSeries
	{
		public ExpressionInfo IconColor { get; set; }
	}
}
