using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A value of a classic chart data point: its name and the expression that gives it.
    /// </summary>
    public class DataValue
    {
        public ExpressionInfo Name { get; set; }

        public ExpressionInfo Value { get; set; }
    }
}
