using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// One border property (style, color or width): the default for all sides and the sides that
    /// differ from it.
    /// </summary>
    public class BorderProperties
    {
        public ExpressionInfo Default { get; set; }

        public ExpressionInfo Left { get; set; }

        public ExpressionInfo Top { get; set; }

        public ExpressionInfo Right { get; set; }

        public ExpressionInfo Bottom { get; set; }

        public BorderProperties Clone() => (BorderProperties)MemberwiseClone();
    }
}
