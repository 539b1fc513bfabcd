namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  public interface IPlot
  {
  }
}
