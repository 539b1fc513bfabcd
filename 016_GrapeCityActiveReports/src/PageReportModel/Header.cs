using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The header rows of a table, printed above its detail rows.
    /// </summary>
    public class Header
    {
        public List<TableRow> TableRows { get; } = new List<TableRow>();
    }
}
