using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// The plot area of a chart as it renders: its axes and its style.
  /// </summary>
  public interface IPlotArea
  {
    IEnumerable<IAxis> Axes { get; }

    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }
  }
}
