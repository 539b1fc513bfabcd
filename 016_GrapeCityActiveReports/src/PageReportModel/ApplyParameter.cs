using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// One parameter an action sets, with the value it gets.
    /// </summary>
    public class ApplyParameter
    {
        public string Name { get; set; }

        public ExpressionInfo Value { get; set; }

        /// <summary>How the parameter is applied, as the template names it.</summary>
        public string Type { get; set; }
    }
}
