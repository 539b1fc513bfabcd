using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A row of a table.
    /// </summary>
    public class TableRow
    {
        public Length Height { get; set; }

        /// <summary>Whether the row is hidden; visible when null.</summary>
        public Visibility Visibility { get; set; }

        public List<TableCell> TableCells { get; } = new List<TableCell>();
    }
}
