using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A group of a data region's rows: the expressions the rows are grouped by (with a parent
    /// expression the groups form a recursive hierarchy), the filters its groups pass, and the names
    /// its data is exported under.
    /// </summary>
    public class Grouping
    {
        public string Name { get; set; }

        public string DataCollectionName { get; set; }

        public string DataElementName { get; set; }

        public DataElementOutput DataElementOutput { get; set; }

        public List<ExpressionInfo> GroupExpressions { get; } = new List<ExpressionInfo>();

        /// <summary>The value of the parent group instance (recursive hierarchy); none when null.</summary>
        public ExpressionInfo Parent { get; set; }

        public List<Filter> Filters { get; } = new List<Filter>();

        public bool NewSection { get; set; }
    }
}
