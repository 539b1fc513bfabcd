/*
 * Group view that creates one CartesianPointViewFactory2 per series data model, passing itself as
 * owner; the int argument b is unused.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotPointViewFactory : CartesianGroupView2<ICartesianPlotView, ICartesianSeriesView>
	{
		public PlotPointViewFactory(ICartesianPlotView a, ICartesianGroupDataModel b)
			:base(a, b)
		{

		}

		protected override ICartesianSeriesView CreateSeriesView(ICartesianSeriesDataModel a, int b)
		{
			return new CartesianPointViewFactory2(this, a);
		}
	}
}
