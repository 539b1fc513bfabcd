namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The data of a custom report item: the rows of the data set it names.
    /// </summary>
    public class CustomData
    {
        public string DataSetName { get; set; }
    }
}
