using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Where a section starts or ends a column.
    /// </summary>
    public enum NewColumn
    {
        None,
        Before,
        After,
        BeforeAfter
    }
}
