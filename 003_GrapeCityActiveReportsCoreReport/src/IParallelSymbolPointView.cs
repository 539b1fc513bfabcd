/*
 * Parallel point view drawn as a marker symbol, rendered into a rectangle on a render surface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelSymbolPointView : IParallelPointView, IMarkerView, IRectangleView, ICurvePointView, IPosition
  {
    void _renderSymbol(IRenderSurface surface, IRectangle rectangle, IRenderState state);
  }
}
