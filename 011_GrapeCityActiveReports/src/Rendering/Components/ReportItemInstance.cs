using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.Rendering.Components.Table;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// An item of a data region's cell (or of a page) in the scope of its row (and column): its
    /// definition's values evaluated there.
    /// </summary>
    internal class ReportItemInstance : ReportItemBase, ITextItem, ITableItemAccess
    {
        /// <summary>
        /// The rendered item of a definition in a scope: a table or tablix over its data set's rows
        /// (the scope's own rows when it names none), a rectangle with its items, any other item as it is.
        /// </summary>
        public static IReportItem Create(IReportRenderingContext context, ReportItem definition, IDataScopeInternal dataScope)
        {
            var scope = dataScope as DataRegionScope;
            IReadOnlyList<IExpressionScope> Rows(string dataSetName) =>
                scope == null ? new IExpressionScope[0] : string.IsNullOrEmpty(dataSetName) ? scope.Rows : scope.GetRows(dataSetName).ToList();
            switch (definition)
            {
                case PageReportModel.Rectangle rectangle:
                    return new RectangleInstance(context, rectangle, dataScope);
                case PageReportModel.Table table:
                    var program = new TableProgram(context, table);
                    return new Table.Table(program, new DataRegionScope(table.Name, Rows(table.DataSetName), scope, program.Levels, program.Content));
                case PageReportModel.Tablix tablix:
                    return new ReportsCore.Rendering.Components.Tablix.Tablix(new ReportItemProgram<ReportItem>(context, tablix, null, null, false),
                        new TablixData(tablix, Rows(tablix.DataSetName), scope));
                default:
                    return new ReportItemInstance(context, definition, dataScope);
            }
        }

        public ReportItemInstance(IReportRenderingContext context, ReportItem definition, IDataScopeInternal dataScope)
            : base(context, definition, dataScope)
        {
            Definition = definition;
            DataScope = dataScope;
        }

        public ReportItem Definition { get; }

        public IDataScopeInternal DataScope { get; }

        public object Value => Definition is PageReportModel.TextBox textBox ? DataScope.Evaluate(textBox.Value) : null;
    }
}
