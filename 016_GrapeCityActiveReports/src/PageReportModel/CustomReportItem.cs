namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A report item of a type the template names (one registered in configuration, or built in), with the data
    /// it shows when it has its own.
    /// </summary>
    public class CustomReportItem : ReportItem
    {
        public string Type { get; set; }

        /// <summary>The item's own data; none when null.</summary>
        public CustomData CustomData { get; set; }
    }
}
