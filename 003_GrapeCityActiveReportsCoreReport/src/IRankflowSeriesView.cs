/*
 * One rankflow flow: a connecting series with a rank value, four text views for head rank, title,
 * left rank and right rank, and a visitor over its nodes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowSeriesView : IConnectingSeriesView, IParallelSeriesView
  {
    int _getRankValue();

    IRankflowTextView _getFlowHeadRankView();

    IRankflowTextView _getFlowTitleView();

    IRankflowTextView _getFlowLeftRankView();

    IRankflowTextView _getFlowRightRankView();

    void _traverseNodeView<TContext>(IViewVisitor<IRankflowNode, TContext> visitor, TContext context) where TContext : IEventState;
  }
}
