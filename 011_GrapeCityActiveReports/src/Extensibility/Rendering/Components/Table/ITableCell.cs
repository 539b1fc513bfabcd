using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table
{
    /// <summary>
    /// A cell of a table row: the columns and rows it spans and the item in it.
    /// </summary>
    public interface ITableCell
    {
        int ColSpan { get; }

        int RowSpan { get; }

        IEnumerable<IReportItem> ReportItems { get; }
    }
}
