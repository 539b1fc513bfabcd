/*
 * Overlappable text shape for rankflow plots that can be measured and laid out, exposing its inner
 * text view and text option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowTextView : IOverlappable, IShapeView, IView, IInterfaceQuery
  {
    IMeasureInfo _measure(IRenderSurface surface, ISize availableSize);

    void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);

    ITextView _getTextView();

    RankflowPlotConfig _getTextOption();
  }
}
