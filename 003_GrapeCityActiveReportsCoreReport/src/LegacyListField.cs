using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The fields of a legacy encoding as a list.
	/// </summary>
	internal class LegacyListField
	{
		public List<LegacyFieldItem> Items { get; } = new List<LegacyFieldItem>();
	}
}
