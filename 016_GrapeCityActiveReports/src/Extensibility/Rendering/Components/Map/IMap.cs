namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Map
{
    /// <summary>
    /// A map item.
    /// </summary>
    public interface IMap : IReportItem
    {
    }
}
