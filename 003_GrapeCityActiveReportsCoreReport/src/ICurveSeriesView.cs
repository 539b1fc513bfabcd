/*
 * A curve series that hands out its shape view, steps to the previous or next point in a chosen
 * direction, and visits its segments. The delegates fix the visitor shape of item, length and
 * context. The factory builds a segment from a series, points and style.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <see cref="IAreaSeriesView"/>
	/// <see cref="ILineSeriesView"/>
	internal interface ICurveSeriesView
	{
		ICurveSeriesShapeView _getSeriesShapeView();
		ICurvePointView _getPrePoint(ICurvePointView point, bool isForwardDirection);
		ICurvePointView _getNextPoint(ICurvePointView point, bool isForwardDirection);
		void _traverseCurveSegment<TContext>(CurveSegmentVisitor<ICurveSegmentView, TContext> handler, TContext ctx)
			where TContext : IEventState;

		double _getSeriesCurveSegmentLength();

	}
	internal delegate void CurveSegmentVisitor<T0, T1>(T0 a, double length, T1 ptCtx);
	internal delegate void SeriesSegmentVisitor<T0, T1>(T0 a, double length, T1 ptCtx);
	internal delegate T1 CurveSegmentFactory<T0, T1>(ICurveSeriesView series, List<T0> points, IStyle2 style);
}
