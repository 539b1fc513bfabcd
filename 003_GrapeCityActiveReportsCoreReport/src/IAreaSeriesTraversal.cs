/*
 * Links an area series and its pieces both ways. The series hands out neighbouring positions and
 * visits each piece. Each piece points back to its series, draws and hit-tests itself, walks its
 * upper and lower points and converts to a polygon.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAreaSeriesTraversal
	{
		IAreaSeriesShapeView _getSeriesView();
		IPosition _getPrePoint(IPosition point, bool isForwardDirection);
		IPosition _getNextPoint(IPosition point, bool isForwardDirection);
		void _traverseAreaPiece<TContext>(AreaPieceVisitor<IAreaPieceView, TContext> handler, TContext ctx)
			where TContext : IEventState;
	}
	internal interface IAreaPieceView
	{
		IAreaSeriesTraversal _getSeriesArea();
		/// <summary>
		/// Draw the area piece.
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="refViewport"></param>
		void _drawPiece(IRenderSurface ctx, IRenderState refViewport);
		bool _contains(IPoint point);
		void _traverseUpperPoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx)
			where TContext : IEventState;
		double _getUpperPointsLength();
		void _traverseLowerPoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx)
			where TContext : IEventState;
		double _getLowerPointsLength();
		IPolylineShape _toPolygonShape();
	}
	/// <summary>
	/// The visitor receives the item, a length value passed with it, and the caller's context
	/// object.
	/// </summary>
	internal delegate void AreaPieceVisitor<T0, T1>(T0 a, double length, T1 ptCtx);
}
