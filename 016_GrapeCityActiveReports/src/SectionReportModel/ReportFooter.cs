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

        /// <summary>Whether the footer is printed at the bottom of the page.</summary>
        public bool PrintAtBottom
        {
            get { return m_bPrintAtBottom; }
            set { m_bPrintAtBottom = value; }
        }

        /// <summary>Whether the section starts or ends a page.</summary>
        public NewPage NewPage
        {
            get { return m_newPage; }
            set { m_newPage = value; }
        }

        /// <summary>Whether the section is kept on one page.</summary>
        public bool KeepTogether
        {
            get { return m_bKeepTogether; }
            set { m_bKeepTogether = value; }
        }
    }
}
