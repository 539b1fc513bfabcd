using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// A rendered table column (the table names it after the cells it holds).
    /// </summary>
    internal sealed class TableCellItem : ITableColumn
    {
        private readonly TableColumn _definition;

        public TableCellItem(Table table, TableColumn definition, IDataScopeInternal dataScope)
        {
            _definition = definition;
        }

        public Length Width => _definition.Width;
    }
}
