using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How the rows of a data region are grouped: by the values of the group expressions; with a
    /// parent expression the groups form a recursive hierarchy.
    /// </summary>
    public class Grouping
    {
        public string Name { get; set; }

        public List<ExpressionInfo> GroupExpressions { get; } = new List<ExpressionInfo>();

        /// <summary>The value of the parent group instance (recursive hierarchy); none when null.</summary>
        public ExpressionInfo Parent { get; set; }

        public List<Filter> Filters { get; } = new List<Filter>();

        public bool NewSection { get; set; }
    }
}
