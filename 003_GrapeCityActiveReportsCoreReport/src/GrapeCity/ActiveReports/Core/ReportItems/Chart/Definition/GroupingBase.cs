using System;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A grouping of a plot's data (by series or by category) and the label its groups show.
	/// </summary>
	[Serializable]
	public abstract class GroupingBase
	{
		public Grouping Grouping { get; } = new Grouping();

		public ExpressionInfo Label { get; set; }
	}
}
