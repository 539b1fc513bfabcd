namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A section of a report: its body and the page it is printed on.
    /// </summary>
    public class ReportSection
    {
        public Body Body { get; set; } = new Body();

        public Length Width { get; set; }

        public ReportSectionPage Page { get; set; } = new ReportSectionPage();
    }
}
