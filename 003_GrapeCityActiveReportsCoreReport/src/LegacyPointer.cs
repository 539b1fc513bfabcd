using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A pointer (needle) of a legacy gauge plot: where it ends, its widths and style.
	/// </summary>
	internal class LegacyPointer
	{
		public ExpressionInfo End { get; set; }

		public Length NeedleWidth { get; set; }

		public Length NeedlePinWidth { get; set; }

		public Style Style { get; set; } = new Style();
	}
}
