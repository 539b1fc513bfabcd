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

        /// <summary>Whether the footer is printed at the bottom of the page.</summary>
        public bool PrintAtBottom
        {
            get { return m_bPrintAtBottom; }
            set { m_bPrintAtBottom = value; }
        }

        /// <summary>Whether the section takes the columns of the detail.</summary>
        public bool ColumnLayout
        {
            get { return m_bColumnLayout; }
            set { m_bColumnLayout = value; }
        }

        /// <summary>Whether the section starts or ends a page.</summary>
        public NewPage NewPage
        {
            get { return m_newPage; }
            set { m_newPage = value; }
        }

        /// <summary>Whether the section starts or ends a column.</summary>
        public NewColumn NewColumn
        {
            get { return m_newColumn; }
            set { m_newColumn = value; }
        }

        /// <summary>Whether the section is kept on one page.</summary>
        public bool KeepTogether
        {
            get { return m_bKeepTogether; }
            set { m_bKeepTogether = value; }
        }
    }
}
