namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item that repeats over the rows of a data set (table, tablix, list).
    /// </summary>
    public interface IDataRegion : IReportItem
    {
    }
}
