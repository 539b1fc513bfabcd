using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public interface ITableColumn
    {
        Length Width { get; }
    }
}
