using System.Collections.Generic;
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
		public Grouping Grouping { get; set; } = new Grouping();

		public ExpressionInfo Label { get; set; }

		/// <summary>The order of the groups.</summary>
		public List<SortBy> Sorting { get; } = new List<SortBy>();

		/// <summary>The labels of the static groups.</summary>
		public List<ExpressionInfo> StaticGroups { get; } = new List<ExpressionInfo>();
	}
}
