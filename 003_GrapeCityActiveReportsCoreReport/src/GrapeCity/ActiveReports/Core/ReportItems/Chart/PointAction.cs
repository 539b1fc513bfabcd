using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart
{
  /// <summary>
  /// A data point of a plot as rendered: its values and the series definition they come from, its
  /// series and category groups, label, marker and style, and the action and tooltip the reader
  /// gets on it.
  /// </summary>
  public class PointAction : IPlotDataPoint
  {
    public object[] DataValues { get; set; }

    public Definition.DataSeries DataSeriesDefinition { get; set; }

    public IGroupInfo SeriesGroupInfo { get; set; }

    public IGroupInfo CategoryGroupInfo { get; set; }

    public IDataLabel DataLabel { get; set; }

    public IMarker Marker { get; set; }

    public IStyle Style { get; set; }

    public IAction Action { get; set; }

    public IDataToolTip ToolTip { get; set; }

    public double Opacity { get; set; }
  }
}
