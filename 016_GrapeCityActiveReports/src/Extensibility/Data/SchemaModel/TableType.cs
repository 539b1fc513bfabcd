namespace GrapeCity.ActiveReports.Extensibility.Data.SchemaModel
{
    /// <summary>
    /// Whether a schema table is a table or a view.
    /// </summary>
    public enum TableType
    {
        Table,
        View
    }
}
