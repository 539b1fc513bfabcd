using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The legend of the sizes a plot gives its points: the ranges it lists, drawn in one icon color.
	/// </summary>
	public class SizeLegendSeries : LegendSeries
	{
		public ExpressionInfo IconColor { get; set; }

		public List<LegendRangeOption> RangeOptions { get; } = new List<LegendRangeOption>();
	}
}
