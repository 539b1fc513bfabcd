/*
 * Series grouping whose constructor presets the data collection name, element name and Auto output
 * on the inherited Grouping.
 */
using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	[Serializable]
	[ToolboxItem(false)]
	public sealed class SeriesGrouping : GroupingBase
	{
		public SeriesGrouping()
		{
			Grouping.DataCollectionName = "SeriesGrouping_Collection";
			Grouping.DataElementName = "SeriesGrouping";
			Grouping.DataElementOutput = PageReportModel.DataElementOutput.Auto;
		}
	}
}
