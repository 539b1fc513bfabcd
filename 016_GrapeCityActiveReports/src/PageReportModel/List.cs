using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A list: its items repeated, as a block of the list's height, per data row.
    /// </summary>
    public class List : DataRegion
    {
        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
