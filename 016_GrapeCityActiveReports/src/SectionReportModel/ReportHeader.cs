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

        /// <summary>Whether the section starts or ends a page.</summary>
        public NewPage NewPage
        {
            get { return m_newPage; }
            set { m_newPage = value; }
        }
    }
}
