using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The detail rows of a table, repeated per data row.
    /// </summary>
    public class Details
    {
        public List<TableRow> TableRows { get; } = new List<TableRow>();
    }
}
