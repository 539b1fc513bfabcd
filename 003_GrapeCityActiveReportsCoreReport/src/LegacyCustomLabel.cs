using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A custom label of a legacy plot: its text, offset and style.
	/// </summary>
	internal class LegacyCustomLabel
	{
		public ExpressionInfo Text { get; set; }

		public Length OffsetX { get; set; }

		public Length OffsetY { get; set; }

		public Style Style { get; set; } = new Style();
	}
}
