namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The header cell of a tablix member: its size across the hierarchy (width of a row header,
    /// height of a column header) and its contents.
    /// </summary>
    public class TablixHeader
    {
        public Length Size { get; set; }

        public TableCell CellContents { get; set; } = new TableCell();
    }
}
