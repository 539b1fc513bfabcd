namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// Represents the gradient color legend range.
  /// </summary>
  public interface ILegendRangeOption
  {
    /// <summary>
    /// Gets the end point of the range.
    /// </summary>
    double To { get; }

    /// <summary>
    /// Gets the title of the range.
    /// </summary>
    string Title { get; }

  }
}
