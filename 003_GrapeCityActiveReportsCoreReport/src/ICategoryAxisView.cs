/*
 * Category axis view whose category value is held by the view, read with _getCategoryValue and
 * replaced with _setCategoryValue.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ICategoryAxisView : IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
  {
    ICategoryValue _getCategoryValue();

    void _setCategoryValue(ICategoryValue categoryValue);
  }
}
