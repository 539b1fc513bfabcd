namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// Represents the bar settings of funnel/pyramid chart.
  /// </summary>
  public interface IBarSettings
  {
    /// <summary>
    /// Gets the bottom width of each bar relative to the plot area. This width can be represented in either absolute size or the percentage.
    /// </summary>
    double? BottomWidth { get; }

    /// <summary>
    /// Gets the neck height of each bar. This height is represented as a percentage of Length of the bar.
    /// </summary>
    double? NeckHeight { get; }

    /// <summary>
    /// Gets the overlap between each bar. This overlap is represented as a percentage of width of the bar.
    /// </summary>
    double? Overlap { get; }

    /// <summary>
    /// Gets the top width of each bar relative to the plot area. This width can be represented in either absolute size or the percentage.
    /// </summary>
    double? TopWidth { get; }

    /// <summary>
    /// Gets the width of each bar as a percentage of plot area width.
    /// </summary>
    double? Width { get; }

  }
}
