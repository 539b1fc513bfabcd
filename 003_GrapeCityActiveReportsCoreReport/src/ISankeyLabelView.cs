/*
 * Overlappable text shape for a Sankey label, laid out on a surface with a render state but no
 * rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyLabelView : IOverlappable, IShapeView, IView, IInterfaceQuery
  {
    string _text { get; }

    void _layout(IRenderSurface surface, IRenderState state);
  }
}
