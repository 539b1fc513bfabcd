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

        /// <summary>The field (or "=expression") whose value starts a new group when it changes.</summary>
        public string DataField
        {
            get { return m_dataField; }
            set { m_dataField = value; }
        }

        /// <summary>How the group is kept on one page.</summary>
        public GroupKeepTogether GroupKeepTogether
        {
            get { return m_grpKeepTogether; }
            set { m_grpKeepTogether = value; }
        }

        /// <summary>Whether the group is kept in one column.</summary>
        public bool ColumnGroupKeepTogether
        {
            get { return m_columnGrpKeepTogether; }
            set { m_columnGrpKeepTogether = value; }
        }

        /// <summary>When the header repeats on later pages.</summary>
        public RepeatStyle RepeatStyle
        {
            get { return m_repeatStyle; }
            set { m_repeatStyle = value; }
        }

        /// <summary>Whether the section takes the columns of the detail.</summary>
        public bool ColumnLayout
        {
            get { return m_bColumnLayout; }
            set { m_bColumnLayout = value; }
        }

        /// <summary>Whether the next section is drawn over this one.</summary>
        public bool UnderlayNext
        {
            get { return m_bUnderlayNext; }
            set { m_bUnderlayNext = value; }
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
