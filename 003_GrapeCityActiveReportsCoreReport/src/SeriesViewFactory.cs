/*
 * A group view that CartesianPlotView creates for each group. For each series data model it
 * creates a CartesianSeriesView with this group as the parent.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class SeriesViewFactory : CartesianGroupView2<ICartesianPlotView, ICartesianSeriesView>
  {
    public SeriesViewFactory(IBarPlotView plotView, ICartesianGroupDataModel group) : base(plotView, group)
    {

    }

    #region override

    protected override ICartesianSeriesView CreateSeriesView(ICartesianSeriesDataModel seriesPoint, int index)
    {
      return new CartesianSeriesView(this, seriesPoint);
    }

    #endregion
  }
}
