/*
 * A cartesian plot view for bars. It passes its area, definition and data model to the base class
 * and returns null as the group view for every group.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class BarPlotView : CartesianPlotView2<IPlotAreaView, ICartesianGroupView, ICartesianSeriesView, ICartesianPointView>
    {
        public BarPlotView(IPlotAreaView data, ICartesianPlotDefinition baseDataModel, ICartesianPlotDataModel plotConfig) : base(data, baseDataModel, plotConfig) { }

        protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel session, int groupLevel)
        {
            return null;
        }
    }
}
