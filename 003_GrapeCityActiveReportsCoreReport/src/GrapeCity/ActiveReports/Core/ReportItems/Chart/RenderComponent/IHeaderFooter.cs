namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

  /// <summary>
  /// Represents the header or footer of chart.
  /// </summary>
  public interface IHeaderFooter
  {
    /// <summary>
    /// Gets the title.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets the height.
    /// </summary>
    double? Height { get; }

    /// <summary>
    /// Gets the horizontal alignment.
    /// </summary>
    HAlign HAlign { get; }

    /// <summary>
    /// Gets the vertical alignment.
    /// </summary>
    VAlign VAlign { get; }

    /// <summary>
    /// Gets the style.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }

  }
}
