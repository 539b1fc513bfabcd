/*
 * Cartesian point view over a cartesian point data model; its constructor hands the series view,
 * point, index and style builder to the base.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class CartesianPointView
    {
        public CartesianPointView(ICartesianSeriesView seriesView, ICartesianPointDataModel pointModel, int index, IPointStyleBuilder styleBuilder)
            : base(seriesView, pointModel, index, styleBuilder)
        {
        }
    }
}
