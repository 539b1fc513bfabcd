namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// The marker of a data point as it renders: whether it shows and its style.
  /// </summary>
  public interface IMarker
  {
    bool Visible { get; }

    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle Style { get; }
  }
}
