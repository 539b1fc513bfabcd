/*
 * Coordinate-system view that visits its category axis views with a visitor and a context
 * implementing IEventState, and attaches a new axis view built from an axis, a plot definition and
 * a category value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAxisContainerView : ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IRectangularBounds, IStyleHolder
  {
    void _traverseAxisView<TContext>(IViewVisitor<ICategoryAxisView, TContext> visitor, TContext context) where TContext : IEventState;

    ICategoryAxisView _attachAxisView(IAxis2 axis, IPlotDefinition2 plotDefinition, ICategoryValue categoryValue);
  }
}
