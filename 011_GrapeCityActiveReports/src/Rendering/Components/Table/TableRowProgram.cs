using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// The program of a table row: its visibility.
    /// </summary>
    internal sealed class TableRowProgram
    {
        private readonly ReportItemProgram<ReportItem> _visibility;

        public TableRowProgram(TableRow row, PageReportModel.Table table, TableProgram tableProgram)
        {
            Row = row;
            // The row's visibility is evaluated as an item's would be.
            _visibility = new ReportItemProgram<ReportItem>(tableProgram.RenderingContext, new PageReportModel.Rectangle { Visibility = row.Visibility }, null, tableProgram, false);
        }

        public TableRow Row { get; }

        public bool Hidden(IDataScope dataScope) => _visibility.Hidden(dataScope);
    }
}
