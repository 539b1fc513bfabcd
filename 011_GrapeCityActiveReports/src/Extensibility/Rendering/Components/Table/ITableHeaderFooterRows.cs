namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// The header or footer rows of a table or of a table group.
    /// </summary>
    public interface ITableHeaderFooterRows : IItemCollection<ITableRow>
    {
    }
}
