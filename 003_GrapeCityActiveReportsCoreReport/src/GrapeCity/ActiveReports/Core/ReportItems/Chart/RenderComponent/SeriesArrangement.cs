namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// How the series of a plot stand: beside each other or stacked.
  /// </summary>
  public enum SeriesArrangement
  {
    Beside,
    Stack
  }
}
