using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The GroupHeader section of a section report.
    /// </summary>
    public class GroupHeader : Section
    {
        public GroupHeader() : base(SectionType.GroupHeader)
        {
        }
    }
}
