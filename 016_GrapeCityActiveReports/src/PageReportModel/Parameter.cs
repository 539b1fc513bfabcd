using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A parameter handed to a drill-through report; Omit, when true, leaves it out.
    /// </summary>
    public class Parameter
    {
        public string Name { get; set; }

        public ExpressionInfo Value { get; set; }

        public ExpressionInfo Omit { get; set; }
    }
}
