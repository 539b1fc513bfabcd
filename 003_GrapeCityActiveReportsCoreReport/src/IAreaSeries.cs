/*
 * Joins three traversal interfaces and adds a generic visit over IAreaPieceView items, which
 * passes along a caller context constrained to IEventState.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAreaSeries : IAreaSeriesTraversal, IAreaPointTraversal, IPointsTraversal
    {
        void _traverseAreaPiece<TContext>(AreaPieceVisitor<IAreaPieceView, TContext> visitor, TContext context)
            where TContext : IEventState;
    }
}
