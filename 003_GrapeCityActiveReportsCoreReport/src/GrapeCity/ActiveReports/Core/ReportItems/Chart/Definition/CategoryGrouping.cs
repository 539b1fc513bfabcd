using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	[Serializable]
	[ToolboxItem(false)]
	public sealed class CategoryGrouping : GroupingBase
	{
		/// <summary>
		/// Sets the data element names each category grouping uses when data is exported, and lets
		/// output be decided automatically.
		/// </summary>
		public CategoryGrouping()
		{
			Grouping.DataCollectionName = "CategoryGrouping_Collection";
			Grouping.DataElementName = "CategoryGrouping";
			Grouping.DataElementOutput = PageReportModel.DataElementOutput.Auto;
		}
	}
}
