using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A legend of a plot (by color, size or shape): what it lists, the field it reads, where it stands and its styles.
	/// </summary>
	public abstract class LegendSeries
	{
		public LegendMode Mode { get; set; }

		public ExpressionInfo Field { get; set; }

		public Action Action { get; set; }

		public bool Hidden { get; set; }

		public Orientation Orientation { get; set; }

		public Position Position { get; set; }

		public double? MaxWidth { get; set; }

		public double? MaxHeight { get; set; }

		public ExpressionInfo Title { get; set; }

		public Style Style { get; set; } = new Style();

		public Style TextStyle { get; set; } = new Style();

		public Style TitleStyle { get; set; } = new Style();
	}
}
