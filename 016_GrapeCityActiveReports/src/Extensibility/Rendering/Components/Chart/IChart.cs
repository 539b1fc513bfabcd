namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Chart
{
    /// <summary>
    /// A chart item.
    /// </summary>
    public interface IChart : IReportItem
    {
    }
}
