namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A report parameter and its default values.
    /// </summary>
    public class ReportParameter
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public string Prompt { get; set; }

        public bool MultiValue { get; set; }

        public DefaultValue DefaultValue { get; set; } = new DefaultValue();
    }
}
