/*
 * Lays out one rankflow text view in a rectangle using a given size and render state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowLabelLayouter
  {
    void _layoutRankflowLableView(IRenderSurface surface, IRectangle rectangle, IRenderState state, IRankflowTextView labelView, ISize size);
  }
}
