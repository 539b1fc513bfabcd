/*
 * Rankflow plot view that measures itself against an available size, visits its flow series views
 * and category title views with an IEventState context, and returns its title view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowPlotView : IParallelAxisLookupView
  {
    IRankflowMeasure _measure(IRenderSurface surface, ISize availableSize);

    void _traverseRankflowFlowView<TContext>(IViewVisitor<IRankflowSeriesView, TContext> visitor, TContext context) where TContext : IEventState;

    void _traverseRankflowCategoryTitleView<TContext>(IViewVisitor<IRankflowTextView, TContext> visitor, TContext context) where TContext : IEventState;

    IRankflowTextView _getRankflowTitleView();
  }
}
