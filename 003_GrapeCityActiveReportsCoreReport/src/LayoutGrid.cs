/*
 * Pairs a list of legend columns with a list of rows; both stay null until assigned.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LayoutGrid
	{
		private List<LegendColumn> columnsValue;

		private List<LayoutRow> rowsValue;

		public List<LegendColumn> Columns
		{
			get
			{
				return columnsValue;
			}
			set
			{
				columnsValue = value;
			}
		}

		public List<LayoutRow> Rows
		{
			get
			{
				return rowsValue;
			}
			set
			{
				rowsValue = value;
			}
		}
	}
}
