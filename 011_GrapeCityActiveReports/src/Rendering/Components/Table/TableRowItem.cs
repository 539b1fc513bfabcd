/*
 * Renders one table row in a data scope: height from its definition, hidden state from the row's
 * program, and cells built from the definition with every item evaluated in that same scope.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// A rendered table row: its cells' items evaluated in the row's data scope.
    /// </summary>
    internal sealed class TableRowItem : ITableRow
    {
        private readonly Table _table;
        private readonly TableRow _definition;
        private readonly TableRowProgram _program;

        public TableRowItem(Table table, TableRow definition, TableRowProgram program, IDataScopeInternal dataScope)
        {
            _table = table;
            _definition = definition;
            _program = program;
            DataScope = dataScope;
        }

        public IDataScopeInternal DataScope { get; }

        public bool Hidden => _program.Hidden(DataScope);

        public Length Height => _definition.Height;

        /// <summary>
        /// Items are built directly as ReportItemInstance rather than through Create, so a
        /// rectangle or table inside a cell is not expanded; each read of Cells builds new cells.
        /// </summary>
        public IEnumerable<ITableCell> Cells =>
            _definition.TableCells.Select(cell => new TableCellInstance(cell, cell.ReportItems.Select(item => (IReportItem)new ReportItemInstance(_table.RenderingContext, item, DataScope)).ToList()));
    }
}
