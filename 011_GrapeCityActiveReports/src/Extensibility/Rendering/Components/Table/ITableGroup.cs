namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// One instance of a table group: its header rows, its subgroups (or, at the last level, its
    /// details) and its footer rows.
    /// </summary>
    public interface ITableGroup
    {
        ITableHeaderFooterRows Header { get; }

        ITableHeaderFooterRows Footer { get; }

        IItemCollection<ITableGroup> SubGroups { get; }

        IItemCollection<ITableDetail> Details { get; }
    }
}
