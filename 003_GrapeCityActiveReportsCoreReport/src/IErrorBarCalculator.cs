/*
 * Turns a list of nullable y values into error bar values and reports a join flag.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IErrorBarCalculator
	{
		List<IErrorBarValue> _calculate(List<double?> ys);
		bool _replaceJoin();
	}
}
