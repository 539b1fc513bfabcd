using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The cells of a tablix.
    /// </summary>
    public class TablixBody
    {
        public List<TableColumn> TablixColumns { get; } = new List<TableColumn>();

        public List<TableRow> TablixRows { get; } = new List<TableRow>();
    }
}
