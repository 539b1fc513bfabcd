namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  /// <summary>
  /// Line series over the scatter plot view whose points are created as scatter points.
  /// </summary>
  internal class LineSeries2 : LineSeriesBase<IScatterPlotView, IParallelSymbolPointView, IParallelSeriesDataModel> {
    public LineSeries2(IScatterPlotView plotView, IParallelSeriesDataModel seriesModel) : base(plotView, seriesModel) {
    }
    protected override IParallelSymbolPointView CreatePointView(ICategoryValue category, IParallelPointDataModel pointModel) {
      // Passing null leaves the scatter point's last argument unset.
      return new ScatterPoint(this, category, pointModel, null);
    }
  }
}
