/*
 * Declares three shape-view contracts: a base that draws a series shape and hit-tests a point, and
 * area and curve variants that walk their pieces or segments with visitors and render a supplied
 * list of them.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAreaSeriesShapeView : ISeriesShapeView
	{
		void _traverseAreaPiece<TContext>(AreaPieceVisitor<IAreaPieceView, TContext> handler, TContext ctx)
			where TContext : IEventState;
		void _renderSeriesGraphicShape(IRenderSurface ctx, IRenderState refViewport, List<IAreaPieceView> shapes);
		/// <summary>
		/// Returns the builder whose single method turns an area piece and its line points into an
		/// ISegmentsProvider.
		/// </summary>
		IAreaShapeLineBuilder _getAreaShapeSegmentedLineBuilder();
	}
	internal interface ICurveSeriesShapeView : ISeriesShapeView
	{
		void _traverseCurveSegment<TContext>(CurveSegmentVisitor<ICurveSegmentView, TContext> handler, TContext ctx)
			where TContext : IEventState;

		void _renderSeriesGraphicShape(IRenderSurface ctx, IRenderState refViewport, List<ICurveSegmentView> shapes);
	}
	internal interface ISeriesShapeView
	{
		void _drawSeriesShape(IRenderSurface ctx, IRenderState refViewport);
		bool _seriesShapeContains(IPoint point);
	}
}
