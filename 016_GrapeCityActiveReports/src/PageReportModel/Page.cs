using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A page of a fixed-page layout: its margins and items.
    /// </summary>
    public class Page
    {
        /// <summary>The page's size; undefined takes the report's page size.</summary>
        public Length Width { get; set; }

        public Length Height { get; set; }

        public Length LeftMargin { get; set; }

        public Length RightMargin { get; set; }

        public Length TopMargin { get; set; }

        public Length BottomMargin { get; set; }

        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
