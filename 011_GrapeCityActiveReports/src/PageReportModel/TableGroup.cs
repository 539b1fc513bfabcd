namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A group of a table: its grouping, with header rows above and footer rows below each instance.
    /// </summary>
    public class TableGroup
    {
        public Grouping Grouping { get; set; } = new Grouping();

        public Header Header { get; set; } = new Header();

        public Footer Footer { get; set; } = new Footer();
    }
}
