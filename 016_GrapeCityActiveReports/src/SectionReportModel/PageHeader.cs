using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The PageHeader section of a section report.
    /// </summary>
    public class PageHeader : Section
    {
        public PageHeader() : base(SectionType.PageHeader)
        {
        }
    }
}
