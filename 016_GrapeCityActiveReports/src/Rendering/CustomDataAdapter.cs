// Stand-in in plain form: the custom-data engine of custom report items. The report model gives a custom item's data
// only as the data set it names (no row or column hierarchies, no data rows of its own), so its data scope is the rows
// of that data set, ungrouped.
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.Rendering.Data;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Evaluation;

namespace GrapeCity.ActiveReports.Rendering
{
    /// <summary>
    /// The data scope of a custom report item's own data.
    /// </summary>
    internal static class CustomDataAdapter
    {
        /// <summary>
        /// The rows of the data set the item's custom data names, in the scope the item is placed in (the scope's own
        /// rows when it names none), as a data region of the item: fields read its first row, aggregates run over its
        /// rows. Empty when the scope holds no such rows.
        /// </summary>
        public static IDataScope AsCustomData(IDataScopeInternal dataContext, CustomReportItem definition)
        {
            var scope = dataContext as DataRegionScope;
            var dataSetName = definition.CustomData.DataSetName;
            var rows = scope == null ? new IExpressionScope[0] : string.IsNullOrEmpty(dataSetName) ? scope.Rows : scope.GetRows(dataSetName).ToList();
            var outer = dataContext as IExpressionScope ?? dataContext?.EvaluationContext.AsExpressionScope();
            return new DataRegionScope(definition.Name, rows, outer, null, null);
        }
    }
}
