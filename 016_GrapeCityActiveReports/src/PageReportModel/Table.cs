using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A table: columns, with header rows, detail rows repeated per data row, and footer rows.
    /// </summary>
    public class Table : DataRegion
    {
        public List<TableColumn> TableColumns { get; } = new List<TableColumn>();

        public Header Header { get; set; } = new Header();

        public Details Details { get; set; } = new Details();

        public Footer Footer { get; set; } = new Footer();
    }
}
