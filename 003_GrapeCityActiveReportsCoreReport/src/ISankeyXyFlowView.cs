/*
 * XY Sankey flow between two node views, with settable start and end points and a settable curve
 * width.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyXyFlowView : ISankeyFlowView
  {
    ISankeyXyNodeView _source { get; }

    ISankeyXyNodeView _target { get; }

    IPoint _getStart();

    void _setStart(IPoint start);

    IPoint _getEnd();

    void _setEnd(IPoint end);

    double _getCurveWidth();

    void _setCurveWidth(double width);

    ISankeyXyPlotView _sankeyPlotView();
  }
}
