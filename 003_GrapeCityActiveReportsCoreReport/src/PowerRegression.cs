/*
 * Fits y = a·x^b as a line in logarithms: matrixX gives a row of ones and a row of ln x, matrixY
 * gives ln y, and setCoefficients turns the solved intercept and slope back into a and b for
 * Evaluate and expression.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// y = a·x^b, fitted as a line through (ln x, ln y); defined for x &gt; 0.
    /// </summary>
    internal class PowerRegression : ITrendlineEquation, ITrendlineFormula
    {
        private double a;
        private double b;

        public string GetKind()
        {
            return "power";
        }

        public double? Evaluate(double? x)
        {
            if (!x.HasValue || double.IsNaN(x.Value) || x.Value <= 0)
            {
                return null;
            }
            return a * Math.Pow(x.Value, b);
        }

        public bool setCoefficients(List<double> c)
        {
            if (c == null || c.Count < 2 || double.IsNaN(c[0]) || double.IsNaN(c[1]))
            {
                return false;
            }
            // The first coefficient is ln a, so [ln 3, 2] gives y = 3·x²; entries past the second
            // are ignored.
            a = Math.Exp(c[0]);
            b = c[1];
            return true;
        }

        public List<List<double>> matrixX(List<double?> values)
        {
            // A null x is read as 0, and Math.Log of 0 is negative infinity.
            return new List<List<double>>
            {
                values.ConvertAll(_ => 1.0),
                values.ConvertAll(v => Math.Log(v.HasValue ? v.Value : 0))
            };
        }

        public List<List<double>> matrixY(List<double?> values)
        {
            return new List<List<double>> { values.ConvertAll(v => Math.Log(v.HasValue ? v.Value : 0)) };
        }

        public MathExpression expression()
        {
            var expr = MathExpression.FunctionLabel();
            // The exponent is printed with four decimals in the invariant culture, so b = 2 shows
            // as x^2.0000.
            expr.append(MathExpression.EqualsSign())
                .append(MathExpression._multiplyNum(a, 2, true))
                .AddPrefix(MathExpression.Variable("x^" + b.ToString("F4", CultureInfo.InvariantCulture)));
            return expr;
        }
    }
}
