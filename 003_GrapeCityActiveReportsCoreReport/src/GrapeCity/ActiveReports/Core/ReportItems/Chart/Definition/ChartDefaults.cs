using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The chart-wide defaults that chart text starts at: padding and font size. The font size is the 10pt that
	/// the legend styles fall back to; the padding is this stand-in's choice (the shipped value is not known).
	/// </summary>
	public static class ChartDefaults
	{
		public static readonly ExpressionInfo DefaultPadding = "2pt";

		public static readonly ExpressionInfo DefaultFontSize = "10pt";
	}
}
