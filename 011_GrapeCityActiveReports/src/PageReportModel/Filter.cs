using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A filter of a group: the instances whose expression compares with the values by the operator are kept.
    /// </summary>
    public class Filter
    {
        public ExpressionInfo FilterExpression { get; set; }

        public string Operator { get; set; }

        public List<ExpressionInfo> FilterValues { get; } = new List<ExpressionInfo>();
    }
}
