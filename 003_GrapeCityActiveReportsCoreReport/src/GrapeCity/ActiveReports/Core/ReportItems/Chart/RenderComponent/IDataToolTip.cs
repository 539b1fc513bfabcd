namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// Represents DataToolTip data to display when point is hovered.
  /// </summary>
  public interface IDataToolTip
  {
    /// <summary>
    /// Gets the value of the DataToolTip.
    /// </summary>
    object Value { get; }

    /// <summary>
    /// Gets the format of the DataToolTip value.
    /// </summary>
    string Format { get; }

  }
}
