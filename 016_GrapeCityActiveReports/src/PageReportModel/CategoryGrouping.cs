using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A category grouping of a classic chart: dynamic categories (a grouping with its sorting) or static ones.
    /// </summary>
    public class CategoryGrouping
    {
        public ChartDynamicGroups DynamicCategories { get; set; } = new ChartDynamicGroups();

        /// <summary>The labels of the static categories.</summary>
        public List<ExpressionInfo> StaticCategories { get; } = new List<ExpressionInfo>();
    }
}
