using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// An overlay of a legacy plot: a reference line or band, or a trend line, with the axis, level and place it is
	/// drawn at.
	/// </summary>
	internal class LegacyOverlay
	{
		public string Name { get; set; }

		public LegacyDef.OverlayType Type { get; set; }

		public ReferenceLineAxis Axis { get; set; }

		public ReferenceLineDetailLevel DetailLevel { get; set; }

		public ReferenceLineDisplay Display { get; set; }

		public LegacyDef.ReferenceLineAggregateType AggregateType { get; set; }

		public ExpressionInfo Field { get; set; }

		public ExpressionInfo LegendLabel { get; set; }

		/// <summary>The value of a reference line: an expression's text (a string) or a number (a double).</summary>
		public object Value { get; set; }

		public ExpressionInfo Start { get; set; }

		public ExpressionInfo End { get; set; }

		public int Period { get; set; }

		public int Order { get; set; }

		public double? Intercept { get; set; }

		public double BackwardForecastPeriod { get; set; }

		public double ForwardForecastPeriod { get; set; }

		public Style Style { get; set; } = new Style();
	}
}
