namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A data source of a report: its provider and connection string.
    /// </summary>
    public class DataSource
    {
        public string Name { get; set; }

        public ConnectionProperties ConnectionProperties { get; set; } = new ConnectionProperties();
    }
}
