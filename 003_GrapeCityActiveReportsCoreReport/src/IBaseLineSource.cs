/*
 * A base line source that returns data points or positions between two base values. It also merges
 * points, or lists of x and y values, into the base line.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IBaseLineSource
	{
		List<IPoint> _getDataPointsOnBaseLine(double baseStart, double baseEnd);
		List<IPosition> _getLocationsOnBaseLine(double baseStart, double baseEnd);
		void _mergeBaseLinePoints(List<IPoint> points);
		void _mergeDataValuesToBaseLine(List<double> xs, List<double> ys);
	}
}
