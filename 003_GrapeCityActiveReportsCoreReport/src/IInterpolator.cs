/*
 * Turns lists of x and y values into a point series.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IInterpolator
	{
		IPointSeries interpolate(List<double> xs, List<double> ys);
	}
}
