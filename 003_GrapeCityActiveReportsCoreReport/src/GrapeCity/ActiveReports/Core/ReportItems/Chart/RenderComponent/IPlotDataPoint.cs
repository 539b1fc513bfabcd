namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// A data point of a plot as it renders: its label, marker and style.
  /// </summary>
  public interface IPlotDataPoint
  {
    IDataLabel DataLabel { get; }

    IMarker Marker { get; }

    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }

    object[] DataValues { get; }

    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.DataSeries DataSeriesDefinition { get; }

    IGroupInfo SeriesGroupInfo { get; }

    IGroupInfo CategoryGroupInfo { get; }

    IDataToolTip ToolTip { get; }

    double Opacity { get; }
  }
}
