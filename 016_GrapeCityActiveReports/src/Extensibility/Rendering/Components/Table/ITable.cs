namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// A table: columns with header, detail and footer rows.
    /// </summary>
    public interface ITable : IDataRegion
    {
        ITableHeaderFooterRows Header { get; }

        ITableHeaderFooterRows Footer { get; }

        IItemCollection<ITableDetail> Details { get; }

        IItemCollection<ITableColumn> Columns { get; }
    }
}
