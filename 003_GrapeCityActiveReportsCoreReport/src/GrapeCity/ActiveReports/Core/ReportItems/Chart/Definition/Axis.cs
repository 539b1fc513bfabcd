/*
 * Holds an axis's settings as plain settable properties: its type and position, its line, labels,
 * title, scale and range, ticks, grid lines, and the plots drawn on it. Nothing is computed here.
 * Every style begins as a fresh Style for each axis. Plots is a list created once, which callers
 * fill in place.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// An axis of a chart's plot area: its kind and position, labels, title, scale, range, ticks and grid lines.
	/// </summary>
	public class Axis
	{
		public AxisType Type { get; set; }

		public AxisPosition Position { get; set; }

		public bool AxisLine { get; set; }

		/// <summary>
		/// Each Style property starts as its own new instance, so changing the style of one axis
		/// never alters another.
		/// </summary>
		public Style LineStyle { get; set; } = new Style();

		public bool Labels { get; set; }

		public Style LabelStyle { get; set; } = new Style();

		public int LabelAngle { get; set; }

		public ExpressionInfo Format { get; set; }

		public ExpressionInfo Title { get; set; }

		public Style TitleStyle { get; set; } = new Style();

		public ValueScaleType Scale { get; set; }

		/// <summary>
		/// Reversed, AxisLine, Labels and both grid flags are bool, so they are false on a new axis
		/// until set.
		/// </summary>
		public bool Reversed { get; set; }

		public ExpressionInfo Min { get; set; }

		public ExpressionInfo Max { get; set; }

		public ExpressionInfo Origin { get; set; }

		public ExpressionInfo MajorUnit { get; set; }

		public ExpressionInfo MinorUnit { get; set; }

		public TickMark MajorTicks { get; set; }

		public TickMark MinorTicks { get; set; }

		public ExpressionInfo MajorTickSize { get; set; }

		public ExpressionInfo MinorTickSize { get; set; }

		public Style MajorTickStyle { get; set; } = new Style();

		public Style MinorTickStyle { get; set; } = new Style();

		public bool MajorGrid { get; set; }

		public bool MinorGrid { get; set; }

		public Style MajorGridStyle { get; set; } = new Style();

		public Style MinorGridStyle { get; set; } = new Style();

		/// <summary>The names of the plots drawn on this axis.</summary>
		public List<string> Plots { get; } = new List<string>();
	}
}
