using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The data series of a plot, in order.
	/// </summary>
	[Serializable]
	public sealed class DataSeriesCollection : Collection<DataSeries>
	{
		/// <summary>Appends the series in order; a null sequence adds nothing.</summary>
		public void AddRange(IEnumerable<DataSeries> collection)
		{
			if (collection == null)
			{
				return;
			}

			foreach (var series in collection)
			{
				Add(series);
			}
		}
	}
}
