using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A rectangle: a frame that holds other items.
    /// </summary>
    public class Rectangle : ReportItem
    {
        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
