/*
 * Gives a trendline formula that ignores x and returns the stored value, which may be null, and
 * shows it as "R² = value".
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A fitted constant: the R-squared value of a trendline, shown as "R² = value".
    /// </summary>
    internal class ConstantRegression : ITrendlineFormula
    {
        private readonly double? value;

        public ConstantRegression(double? value)
        {
            this.value = value;
        }

        public string GetKind()
        {
            return "constant";
        }

        public double? Evaluate(double? x)
        {
            return value;
        }

        public MathExpression expression()
        {
            var expr = MathExpression.Variable("R²");
            expr.append(MathExpression.EqualsSign())
                .append(MathExpression._multiplyNum(value.HasValue ? value.Value : double.NaN, 4, false));
            return expr;
        }
    }
}
