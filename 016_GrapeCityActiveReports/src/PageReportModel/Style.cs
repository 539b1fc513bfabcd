using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The style of a report item as the template writes it; each value may be an expression.
    /// Unset values are null.
    /// </summary>
    public class Style
    {
        public ExpressionInfo StyleName { get; set; }

        public ExpressionInfo Color { get; set; }

        public ExpressionInfo BackgroundColor { get; set; }

        public ExpressionInfo FontFamily { get; set; }

        public ExpressionInfo FontSize { get; set; }

        public ExpressionInfo FontStyle { get; set; }

        public ExpressionInfo FontWeight { get; set; }

        public ExpressionInfo TextDecoration { get; set; }

        public ExpressionInfo TextAlign { get; set; }

        public ExpressionInfo VerticalAlign { get; set; }

        public ExpressionInfo WrapMode { get; set; }

        public ExpressionInfo Format { get; set; }

        public ExpressionInfo PaddingLeft { get; set; }

        public ExpressionInfo PaddingTop { get; set; }

        public ExpressionInfo PaddingRight { get; set; }

        public ExpressionInfo PaddingBottom { get; set; }

        public BorderProperties BorderStyle { get; set; } = new BorderProperties();

        public BorderProperties BorderColor { get; set; } = new BorderProperties();

        public BorderProperties BorderWidth { get; set; } = new BorderProperties();
    }
}
