using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Whether a summary runs on across groups.
    /// </summary>
    public enum SummaryRunning
    {
        None,
        Group,
        All
    }
}
