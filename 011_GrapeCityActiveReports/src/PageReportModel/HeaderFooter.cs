namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Header or footer rows of a table or table group.
    /// </summary>
    public abstract class HeaderFooter
    {
        public TableRowCollection TableRows { get; } = new TableRowCollection();
    }
}
