using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// A data series of a plot: the values it shows, its label, tooltip, marker, style and action.
	/// </summary>
	public class DataSeries
	{
		public string Name { get; set; }

		public List<DataValue> Values { get; } = new List<DataValue>();

		public DataLabel Label { get; set; } = new DataLabel();

		public DataToolTip ToolTip { get; set; } = new DataToolTip();

		public Marker Marker { get; set; } = new Marker();

		public Style Style { get; set; } = new Style();

		public double Opacity { get; set; }

		public Action Action { get; set; }

		public string DataElementName { get; set; }

		public DataElementOutput DataElementOutput { get; set; }
	}
}
