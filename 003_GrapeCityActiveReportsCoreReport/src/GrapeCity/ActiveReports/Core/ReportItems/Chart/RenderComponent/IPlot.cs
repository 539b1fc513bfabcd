namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// A plot of a chart as it renders: its definition, its evaluated settings and its legends.
  /// </summary>
  public interface IPlot
  {
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.PlotType Type { get; }

    string Name { get; }

    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Plot Definition { get; }

    GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPlotConfig Config { get; }

    ILegendSeries ColorLegend { get; }

    ILegendSeries SizeLegend { get; }

    ILegendSeries ShapeLegend { get; }

    int SeriesCount { get; }

    int CategoriesCount { get; }

    GrapeCity.ActiveReports.Core.ReportItems.Chart.CategorizedPoints DataPointCollection { get; }
  }
}
