namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// Represents the DataLabel of a data point.
  /// </summary>
  public interface IDataLabel
  {
    /// <summary>
    /// Gets the line connecting the DataLabel and data point. This style has no effect if TextPosition is Inside.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle ConnectingLine { get; }

    /// <summary>
    /// Gets a value indicating the position of a DataPoint label within each DataPoint in chart.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LinePosition LinePosition { get; }

    /// <summary>
    /// Gets the distance of the DataLabel from the corresponding DataPoint in the chart.
    /// </summary>
    double Offset { get; }

    /// <summary>
    /// Gets a value specifying where to place DataLabel within the DataPoint.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.TextPosition TextPosition { get; }

    /// <summary>
    /// Gets the value of the DataLabel.
    /// </summary>
    object Value { get; }

    /// <summary>
    /// Gets the style of text.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }

  }
}
