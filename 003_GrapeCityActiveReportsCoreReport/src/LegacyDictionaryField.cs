using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The fields of a legacy encoding by role ("lower"/"upper", or "high"/"low"/"open"/"close").
	/// </summary>
	internal class LegacyDictionaryField
	{
		public Dictionary<string, LegacyFieldItem> Items { get; } = new Dictionary<string, LegacyFieldItem>();
	}
}
