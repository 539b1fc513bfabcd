/*
 * Series view whose point factory turns each cartesian point data model into an OhlcBarElement
 * owned by this series view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CartesianPointViewFactory : CartesianSeriesView2<ICartesianGroupView, ICandlestickPointView>
	{
		public CartesianPointViewFactory(ICartesianGroupView a, ICartesianSeriesDataModel b)
			:base(a, b)
		{
		}

		protected override ICandlestickPointView CreatePointView(ICartesianSeriesView a, ICartesianPointDataModel b)
		{
			// The series' current point-view count is passed in, and the data model is cast with
			// as, so a non-IStockValuePoint arrives as null.
			return new OhlcBarElement(a, b as IStockValuePoint, a._getCartesianPointViews().Count, null);
		}
	}
}
