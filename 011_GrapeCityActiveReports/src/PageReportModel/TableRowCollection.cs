using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The rows of a table section.
    /// </summary>
    public class TableRowCollection : List<TableRow>
    {
    }
}
