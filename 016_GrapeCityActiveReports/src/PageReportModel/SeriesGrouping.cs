using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A series grouping of a classic chart: dynamic series (a grouping with its sorting) or static ones.
    /// </summary>
    public class SeriesGrouping
    {
        public ChartDynamicGroups DynamicSeries { get; set; } = new ChartDynamicGroups();

        /// <summary>The labels of the static series.</summary>
        public List<ExpressionInfo> StaticSeries { get; } = new List<ExpressionInfo>();
    }
}
