using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// A row of a table: its height and its cells.
    /// </summary>
    public interface ITableRow
    {
        bool Hidden { get; }

        Length Height { get; }

        IEnumerable<ITableCell> Cells { get; }
    }
}
