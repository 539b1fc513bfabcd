/*
 * Sankey plot view holding a list of visual views and its definition, with separate visitors over
 * node views and flow views; each visitor's context must implement IEventState.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyPlotView : IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
  {
    List<IView> _visualViews { get; }

    ISankeyPlotDataModel _getSankeyPlotDefinition();

    void _traverseNodeView<TContext>(IViewVisitor<ISankeyNodeView, TContext> visitor, TContext context) where TContext : IEventState;

    void _traverseFlowView<TContext>(IViewVisitor<ISankeyFlowView, TContext> visitor, TContext context) where TContext : IEventState;
  }
}
