namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public class TableColumn
    {
        public Length Width { get; set; }
    }
}
