/*
 * Carries the settings of one overlay as plain properties: its kind, how it displays, the axis it
 * belongs to, and how its value is aggregated and at which detail level. It also holds the field,
 * value or start and end that place it, the period and order of a trend, forecast periods and its
 * style.
 */
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A reference line, reference band or trendline of a plot as the chart definition gives it.
	/// </summary>
	public class Overlay
	{
		public string Name { get; set; }

		public OverlayType Type { get; set; }

		public DisplayType Display { get; set; }

		public AxisType Axis { get; set; }

		public ReferenceLineAggregateType AggregateType { get; set; }

		public DetailLevel DetailLevel { get; set; }

		public ExpressionInfo Field { get; set; }

		public ExpressionInfo LegendLabel { get; set; }

		public ExpressionInfo Value { get; set; }

		public ExpressionInfo Start { get; set; }

		public ExpressionInfo End { get; set; }

		public int Period { get; set; }

		public int Order { get; set; }

		/// <summary>
		/// Null means no intercept is set.
		/// </summary>
		public double? Intercept { get; set; }

		public double BackwardForecastPeriod { get; set; }

		public double ForwardForecastPeriod { get; set; }

		public Style Style { get; set; } = new Style();
	}
}
