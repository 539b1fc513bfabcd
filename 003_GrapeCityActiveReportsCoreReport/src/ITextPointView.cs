/*
 * Text label view with a rectangle, readable text and a settable label; it measures its size
 * within a maximum width and renders with a style into either a point rectangle or a header
 * rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ITextPointView : IView, IInterfaceQuery, ILabelView, IOverlappable, IShapeView, IElementView, IChartBinding
  {
    IRectangle _getRectangle();

    string _getText();

    void _setLabel(string label);

    ISize _measureSize(IRenderSurface surface, double maxWidth);

    void renderByPointRect(IRenderSurface surface, IRectangle rectangle, IStyle2 style);

    void renderByHeaderRect(IRenderSurface surface, IRectangle rectangle, IStyle2 style);
  }
}
