/*
 * After the base constructor runs, sets the point's adorner locator to the callback that the
 * default adorner builder returns.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class SymbolPoint<T0, T1>
    {
        protected SymbolPoint(T0 seriesView, ICategoryValue categoryValue, T1 pointModel, IPointStyleBuilder styleBuilder) : base(seriesView, categoryValue, pointModel, styleBuilder)
        {
            adornerLocator = DefaultAdornerBuilder._getDefaultBuilderCallback();
        }
    }
}
