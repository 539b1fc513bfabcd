using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.DataEngine.Def;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Tools;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// The program of a table: its data content (the RowNumber calls of its detail cells, so that a
    /// filler row can go on numbering) and what the template fixes before any data is seen.
    /// </summary>
    internal sealed class TableProgram : ReportItemProgram<ReportItem>
    {
        public TableProgram(IReportRenderingContext renderingContext, PageReportModel.Table definition)
            : base(renderingContext, definition, DetailContent(definition), null, false)
        {
        }

        private PageReportModel.Table Table => (PageReportModel.Table)Definition;

        /// <summary>Columns made by the program; null, as a template's columns are all static.</summary>
        public IItemCollection<ITableColumn> Columns => null;

        /// <summary>Whether every detail row is hidden by a constant True.</summary>
        public bool DetailsStaticallyHidden =>
            Table.Details.TableRows.Count > 0 && Table.Details.TableRows.All(row =>
                row.Visibility?.Hidden != null && row.Visibility.Hidden.IsConstant && bool.TryParse(row.Visibility.Hidden.Expression.Trim(), out var hidden) && hidden);

        /// <summary>
        /// The groupings the table's data is cut by, outermost first: its groups', then the details'
        /// (when the details are grouped or recursive). The table's data scope is made with them.
        /// </summary>
        public IReadOnlyList<Grouping> Levels =>
            Table.TableGroups.Select(g => g.Grouping)
                .Concat(new[] { Table.Details.Grouping }.Where(g => g != null && (g.GroupExpressions.Count > 0 || !g.Parent.IsNullOrEmpty())))
                .ToList();

        /// <summary>How many detail instances a page takes at most; 0: the template sets no limit.</summary>
        public int MaxDetailsPerPage(IDataScopeInternal dataScope) => 0;

        private static Content DetailContent(PageReportModel.Table table) =>
            new Content(table.Details.TableRows
                .SelectMany(row => row.TableCells)
                .SelectMany(cell => cell.ReportItems.OfType<PageReportModel.TextBox>())
                .SelectMany(textBox => FunctionExpressionInfo.FindCalls(textBox.Value))
                .Where(call => string.Equals(call.MethodName, "RowNumber", System.StringComparison.OrdinalIgnoreCase))
                .GroupBy(call => call.Expression)
                .Select(g => (ExpressionInfo)g.First())
                .ToList());
    }
}
