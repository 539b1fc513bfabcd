using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A page header or footer: items printed on every page.
    /// </summary>
    public class PageSection
    {
        public Length Height { get; set; }

        public bool PrintOnFirstPage { get; set; } = true;

        public bool PrintOnLastPage { get; set; } = true;

        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
