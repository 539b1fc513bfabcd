namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The detail rows of a table, repeated per data row.
    /// </summary>
    public class Details
    {
        public TableRowCollection TableRows { get; } = new TableRowCollection();

        /// <summary>Groups the detail rows (one detail instance per group); none when null.</summary>
        public Grouping Grouping { get; set; }
    }
}
