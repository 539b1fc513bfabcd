namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// Represents the custom label of the axis.
  /// </summary>
  public interface ICustomLabel
  {
    /// <summary>
    /// Gets the style of text.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }

    /// <summary>
    /// Gets the text to display on the axis.
    /// </summary>
    string Text { get; }

    /// <summary>
    /// Gets the offset of the x position.
    /// </summary>
    GrapeCity.ActiveReports.PageReportModel.Length OffsetX { get; }

    /// <summary>
    /// Gets the offset of the y position.
    /// </summary>
    GrapeCity.ActiveReports.PageReportModel.Length OffsetY { get; }

  }
}
