using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A text box: shows the value of its expression.
    /// </summary>
    public class TextBox : ReportItem
    {
        public ExpressionInfo Value { get; set; } = ExpressionInfo.EmptyString;

        public bool CanGrow { get; set; }
    }
}
