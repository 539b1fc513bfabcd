namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class SeriesViewFactory : CartesianGroupView2<ICartesianPlotView, IBarSeriesView>
  {
    public SeriesViewFactory(IBarPlotView plotView, ICartesianGroupDataModel group) : base(plotView, group)
    {

    }

    #region override

    protected override IBarSeriesView CreateSeriesView(ICartesianSeriesDataModel seriesPoint, int index)
    {
      return new CartesianSeriesView(this, seriesPoint);
    }

    #endregion
  }
}
