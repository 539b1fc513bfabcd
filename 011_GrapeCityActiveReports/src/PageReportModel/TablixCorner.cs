using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The corner of a tablix, above the row headers and left of the column headers.
    /// </summary>
    public class TablixCorner
    {
        public List<TableRow> TablixCornerRows { get; } = new List<TableRow>();
    }
}
