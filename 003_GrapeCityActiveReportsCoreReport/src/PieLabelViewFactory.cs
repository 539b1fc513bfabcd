/*
 * Cartesian group view whose series views are each a BarSeriesView built from this group and that
 * series' data model, for any series index.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieLabelViewFactory : CartesianGroupView2<ICartesianPlotView, IBarClusterView>
    {
        public PieLabelViewFactory(ICartesianPlotView a, ICartesianGroupDataModel b) : base(a, b)
        {
        }

        protected override IBarClusterView CreateSeriesView(ICartesianSeriesDataModel seriesModel, int seriesIndex)
        {
            return new BarSeriesView(this, seriesModel);
        }
    }
}
