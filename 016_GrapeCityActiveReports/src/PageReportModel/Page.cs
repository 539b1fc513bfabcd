using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A page of a fixed-page layout: its margins and items.
    /// </summary>
    public class Page
    {
        public Length LeftMargin { get; set; }

        public Length RightMargin { get; set; }

        public Length TopMargin { get; set; }

        public Length BottomMargin { get; set; }

        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
