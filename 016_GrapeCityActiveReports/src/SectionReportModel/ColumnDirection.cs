using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The order in which a multi-column section fills its columns.
    /// </summary>
    public enum ColumnDirection
    {
        DownAcross,
        AcrossDown
    }
}
