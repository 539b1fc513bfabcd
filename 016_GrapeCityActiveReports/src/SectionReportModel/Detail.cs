using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The Detail section of a section report.
    /// </summary>
    public class Detail : Section
    {
        public Detail() : base(SectionType.Detail)
        {
        }

        /// <summary>The number of columns the records are laid out in.</summary>
        public int ColumnCount
        {
            get { return m_columnCount; }
            set { m_columnCount = value; }
        }

        /// <summary>Whether a record's detail is kept on one page.</summary>
        public bool KeepTogether
        {
            get { return m_bKeepTogether; }
            set { m_bKeepTogether = value; }
        }

        public NewColumn NewColumn
        {
            get { return m_newColumn; }
            set { m_newColumn = value; }
        }

        public NewPage NewPage
        {
            get { return m_newPage; }
            set { m_newPage = value; }
        }

        /// <summary>Whether empty details fill the rest of the page after the last record.</summary>
        public bool RepeatToFill
        {
            get { return _repeatToFill; }
            set { _repeatToFill = value; }
        }

        /// <summary>The order in which the columns fill.</summary>
        public ColumnDirection ColumnDirection
        {
            get { return m_colDirection; }
            set { m_colDirection = value; }
        }

        /// <summary>The space between the columns, in inches.</summary>
        public float ColumnSpacing
        {
            get { return m_columnSpacing; }
            set { m_columnSpacing = value; }
        }
    }
}
