using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The GroupFooter section of a section report.
    /// </summary>
    public class GroupFooter : Section
    {
        public GroupFooter() : base(SectionType.GroupFooter)
        {
        }
    }
}
