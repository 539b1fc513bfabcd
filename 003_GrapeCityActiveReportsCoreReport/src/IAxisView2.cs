/*
 * Axis view that gives its category value and dimension, maps an aggregate value to a point,
 * initializes its scale and lays itself out in a rectangle on a render surface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAxisView2 : IView, IInterfaceQuery
  {
    ICategoryValue _getCategoryValue();

    IDimension _getDimension();

    IPoint _toLocation(AggregateValue value);

    void _initScale();

    void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
  }
}
