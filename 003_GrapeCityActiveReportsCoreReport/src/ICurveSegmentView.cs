/*
 * A curve segment that links back to its series, draws and hit-tests itself, and visits its symbol
 * points with a visitor that receives each point, a length and a context.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICurveSegmentView
	{
		ICurveSeriesView _getSeriesCurve();

		IStyle2 _getStyle();

		void _drawCurve(IRenderSurface ctx, IRenderState refViewport);

		bool _contains(IPoint point);

		void _traverseSymbolPoint<TContext>(CurveSymbolVisitor<ICurvePointView, TContext> handler, TContext ctx)
			where TContext : IEventState;

		double _getPointViewsLength();
	}
	internal delegate void CurveSymbolVisitor<T0, T1>(T0 a, double length, T1 ptCtx);

}
