/*
 * Passes a stock point's series view, value model, index and style builder straight to its base
 * constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class StockDataPoint2
    {
        public StockDataPoint2(ICartesianSeriesView seriesView, IStockValuePoint pointModel, int index, IPointStyleBuilder styleBuilder) : base(seriesView, pointModel, index, styleBuilder)
        {
        }
    }
}
