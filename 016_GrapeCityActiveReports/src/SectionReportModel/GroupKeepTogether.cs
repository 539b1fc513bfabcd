using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// How a group is kept together on a page.
    /// </summary>
    public enum GroupKeepTogether
    {
        None,
        All,
        FirstDetail
    }
}
