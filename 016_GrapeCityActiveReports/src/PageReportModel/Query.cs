using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The query of a data set.
    /// </summary>
    public class Query
    {
        public string DataSourceName { get; set; }

        public ExpressionInfo CommandText { get; set; } = ExpressionInfo.EmptyString;
    }
}
