using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// One sort key of a group: the expression sorted by and the direction.
    /// </summary>
    public class SortBy
    {
        public ExpressionInfo SortExpression { get; set; }

        public SortByDirection Direction { get; set; }
    }
}
