namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// An item repeated over the rows of a data set.
    /// </summary>
    public abstract class DataRegion : ReportItem
    {
        public string DataSetName { get; set; }
    }
}
