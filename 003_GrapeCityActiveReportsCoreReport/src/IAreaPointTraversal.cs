/*
 * Extends point traversal with separate visitor walks over an area's upper and lower point chains,
 * each paired with a length query.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAreaPointTraversal : IPointsTraversal
	{
		void _traverseUpperPoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx)
			where TContext : IEventState;
		double _getUpperPointsLength();
		void _traverseLowerPoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx)
			where TContext : IEventState;
		double _getLowerPointsLength();
	}
}
