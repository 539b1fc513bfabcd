/*
 * Acts as the group view for ChartPlotView2 and creates one CartesianPointViewFactory per series.
 * The series index is ignored, and each factory receives this adapter and the series data model.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartPlotViewAdapter : CartesianGroupView2<ICartesianPlotView, ICartesianSeriesView>
  {
    #region constructors
    public ChartPlotViewAdapter(ICartesianPlotView plotView, ICartesianGroupDataModel group) : base(plotView, group)
    {
    }
    #endregion

    #region overrides
    protected override ICartesianSeriesView CreateSeriesView(ICartesianSeriesDataModel series, int seriesIndex)
    {
      return new CartesianPointViewFactory(this, series);
    }
    #endregion
  }
}
