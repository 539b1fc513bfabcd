using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The ReportFooter section of a section report.
    /// </summary>
    public class ReportFooter : Section
    {
        public ReportFooter() : base(SectionType.ReportFooter)
        {
        }
    }
}
