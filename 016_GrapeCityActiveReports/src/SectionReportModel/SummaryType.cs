using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The kind of summary a text box computes.
    /// </summary>
    public enum SummaryType
    {
        None,
        GrandTotal,
        SubTotal,
        PageTotal,
        PageCount
    }
}
