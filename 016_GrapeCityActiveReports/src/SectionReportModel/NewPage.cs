using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Where a section starts or ends a page.
    /// </summary>
    public enum NewPage
    {
        None,
        Before,
        After,
        BeforeAfter
    }
}
