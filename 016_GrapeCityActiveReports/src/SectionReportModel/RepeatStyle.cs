using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// When a group header repeats.
    /// </summary>
    public enum RepeatStyle
    {
        None,
        OnPage,
        OnColumn,
        All,
        OnPageIncludeNoDetail
    }
}
