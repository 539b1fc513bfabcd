/*
 * Parallel series view that renders connecting lines from a list of chart segments, reports a
 * segment length, and visits its segments with a context implementing IEventState.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IConnectingSeriesView : IParallelSeriesView
  {
    void _renderConnectingLines(IRenderSurface surface, IRenderState state, List<ChartSegment> segments);

    double _getSeriesSegmentLength();

    void _traverseSeriesSegment<TContext>(SeriesSegmentVisitor<ChartSegment, TContext> visitor, TContext context) where TContext : IEventState;
  }
}
