using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Series view that creates OHLC point views for stock series.
    /// </summary>
    internal class CartesianPointViewFactory2 : CartesianSeriesView2<ICartesianGroupView, IOhlcPointView>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plotView"></param>
        /// <param name="area"></param>
        public CartesianPointViewFactory2(ICartesianGroupView plotView, ICartesianSeriesDataModel area) : base(plotView, area)
        {
        }

        /// <summary>
        /// Creates the point view for a data point of the series.
        /// </summary>
        /// <param name="series"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        protected override IOhlcPointView CreatePointView(ICartesianSeriesView series, ICartesianPointDataModel point)
        {
            return new OhlcSeries(series, point as IStockValuePoint, series._getCartesianPointViews().Count, null);
        }
    }
}
