using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The ReportHeader section of a section report.
    /// </summary>
    public class ReportHeader : Section
    {
        public ReportHeader() : base(SectionType.ReportHeader)
        {
        }
    }
}
