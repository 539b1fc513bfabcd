/*
 * Exposes x and y values as two lists of doubles.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPointCoordinates : IInterfaceQuery
	{
		List<double> XValues();

		List<double> YValues();
	}

}
