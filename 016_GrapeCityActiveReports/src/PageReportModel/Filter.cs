using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A filter of a group's rows: the expression compared, the operator and the values it is compared with.
    /// </summary>
    public class Filter
    {
        public ExpressionInfo FilterExpression { get; set; }

        public FilterOperator Operator { get; set; }

        public List<ExpressionInfo> FilterValues { get; } = new List<ExpressionInfo>();
    }
}
