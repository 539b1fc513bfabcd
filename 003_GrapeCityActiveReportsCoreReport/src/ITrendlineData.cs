/*
 * Mutable trendline input: nullable x and y lists, the source point views and an index list.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITrendlineData
	{
		List<double?> XValues { get; set; }

		List<double?> YValues { get; set; }

		List<ICartesianPointView> points { get; set; }

		List<double> index { get; set; }
	}
}
