using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The default values of a report parameter.
    /// </summary>
    public class DefaultValue
    {
        public List<ExpressionInfo> Values { get; } = new List<ExpressionInfo>();
    }
}
