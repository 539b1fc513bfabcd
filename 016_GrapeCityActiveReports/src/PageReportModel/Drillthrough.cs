using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A drill-through to another report: its name and the parameters handed to it.
    /// </summary>
    public class Drillthrough
    {
        public ExpressionInfo ReportName { get; set; }

        public List<Parameter> Parameters { get; } = new List<Parameter>();
    }
}
