/*
 * Lays out a whole rankflow plot view in a rectangle on a render surface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowLayouter
  {
    void _layoutRankflowPlotView(IRenderSurface surface, IRectangle rectangle, IRenderState state, IRankflowPlotView plotView);
  }
}
