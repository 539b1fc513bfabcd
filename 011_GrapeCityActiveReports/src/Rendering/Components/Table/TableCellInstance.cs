using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// A rendered cell of a table or tablix row: the columns and rows it spans, its items in the row's scope.
    /// </summary>
    internal sealed class TableCellInstance : ITableCell, IRenderComponent
    {
        private readonly TableCell _definition;

        public TableCellInstance(TableCell definition, IEnumerable<IReportItem> items)
        {
            _definition = definition;
            ReportItems = items;
        }

        public int ColSpan => _definition.ColSpan;

        public int RowSpan => _definition.RowSpan;

        public IEnumerable<IReportItem> ReportItems { get; }
    }
}
