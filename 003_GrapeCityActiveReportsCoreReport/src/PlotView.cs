/*
 * Cartesian plot view built from an IHiLoSeriesDefinition. For each group data model it creates a
 * PlotPointViewFactory owned by this view, ignoring the int argument.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotView<T0> : ChartViewBase<T0>, global::PlotView, IBarPointView, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
		where T0 : IPlotAreaView
	{
		public PlotView(T0 a, IHiLoSeriesDefinition b, ICartesianPlotDataModel c)
			:base(a, b, c)
		{

		}

		protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel a, int b)
		{
			return new PlotPointViewFactory(this, a);
		}
	}
}
