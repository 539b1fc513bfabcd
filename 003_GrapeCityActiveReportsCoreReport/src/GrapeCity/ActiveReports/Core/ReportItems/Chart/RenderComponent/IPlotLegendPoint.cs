/*
 * A legend entry as it renders: its value and its action.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  public interface IPlotLegendPoint
  {
    object Value { get; }

    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IAction Action { get; }
  }
}
