using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The body of a report: the items laid out from the top of the first page down.
    /// </summary>
    public class Body
    {
        public Length Height { get; set; }

        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
