using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A cell of a table row: its item, spanning ColSpan columns.
    /// </summary>
    public class TableCell
    {
        public int ColSpan { get; set; } = 1;

        public int RowSpan { get; set; } = 1;

        public MergePolicy AutoMergeMode { get; set; }

        public List<ReportItem> ReportItems { get; } = new List<ReportItem>();
    }
}
