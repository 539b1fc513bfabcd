using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The PageFooter section of a section report.
    /// </summary>
    public class PageFooter : Section
    {
        public PageFooter() : base(SectionType.PageFooter)
        {
        }
    }
}
