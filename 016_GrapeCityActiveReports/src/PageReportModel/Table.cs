using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A table: columns, with header rows, detail rows repeated per data row, and footer rows.
    /// </summary>
    public class Table : DataRegion
    {
        public List<TableColumn> TableColumns { get; } = new List<TableColumn>();

        public List<TableRow> Header { get; } = new List<TableRow>();

        public List<TableRow> Details { get; } = new List<TableRow>();

        public List<TableRow> Footer { get; } = new List<TableRow>();
    }
}
