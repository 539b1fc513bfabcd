namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  using System;
  using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

  /// <summary>
  /// Represents the legend of chart.
  /// </summary>
  public interface ILegendSeries
  {
    /// <summary>
    /// Gets a value indicating whether the legend is hidden in chart.
    /// </summary>
    bool Hidden { get; }

    /// <summary>
    /// Gets the legend elements are displayed in one line or many lines in chart.
    /// </summary>
    Orientation Orientation { get; }

    /// <summary>
    /// Gets the position of the legend in chart.
    /// </summary>
    Position Position { get; }

    /// <summary>
    /// Gets the style of legend.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }

    /// <summary>
    /// Gets the style of legend text.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle TextStyle { get; }

    /// <summary>
    /// Gets the title of the legend.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets the style of legend title text.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle TitleStyle { get; }

    /// <summary>
    /// Gets the maximum width of the legend.
    /// </summary>
    double? MaxWidth { get; }

    /// <summary>
    /// Gets the maximum height of the legend.
    /// </summary>
    double? MaxHeight { get; }

    /// <summary>
    /// Gets the RGBA color used to fill the icon background.
    /// </summary>
    string IconColor { get; }

    /// <summary>
    /// Gets the method used to determine which series to display in the legend.
    /// </summary>
    LegendMode Mode { get; }

    /// <summary>
    /// Gets the collection of plot legend series.
    /// </summary>
    IPointCollection<IPlotLegendPoint> PointCollection { get; }

    /// <summary>
    /// Gets the gradient color legend ranges.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IItemCollection<ILegendRangeOption> RangeOptions { get; }

    /// <summary>
    /// Gets the type of legend.
    /// </summary>
    LegendType Type { get; }

  }
}
