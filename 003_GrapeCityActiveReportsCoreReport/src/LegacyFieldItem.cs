using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A field of a legacy encoding: the expression that gives it and its caption.
	/// </summary>
	internal class LegacyFieldItem
	{
		public ExpressionInfo Value { get; set; }

		public string Caption { get; set; }
	}
}
