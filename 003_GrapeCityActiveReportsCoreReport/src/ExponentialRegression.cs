/*
 * Fits and evaluates the exponential trendline y = a·e^(b·x). matrixX and matrixY build the rows
 * for a linear least-squares fit on ln y, setCoefficients takes the solved coefficients back into
 * a and b, and Evaluate and expression then read them. Until setCoefficients succeeds, a and b
 * stay 0, so Evaluate returns 0. With an intercept, ln of it is taken out of every ln y and no
 * column of ones is built, so only the slope is solved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// y = a·e^(b·x), fitted as a line through ln y; a given intercept fixes a.
    /// </summary>
    internal class ExponentialRegression : ITrendlineEquation, ITrendlineFormula
    {
        private readonly double? intercept;
        private double a;
        private double b;

        public ExponentialRegression(double? intercept = null)
        {
            this.intercept = intercept;
        }

        public string GetKind()
        {
            return "exponential";
        }

        public double? Evaluate(double? x)
        {
            if (!x.HasValue || double.IsNaN(x.Value))
            {
                return null;
            }
            return a * Math.Exp(b * x.Value);
        }

        public bool setCoefficients(List<double> c)
        {
            // A fixed intercept needs one coefficient, the slope. Otherwise two are needed, ln a
            // and then the slope.
            if (c == null || c.Count < (intercept.HasValue ? 1 : 2))
            {
                return false;
            }
            // For example, intercept 2 with c = [0.5] gives ln a = ln 2, so a = 2 and b = 0.5; a
            // NaN from either source rejects the coefficients and leaves a and b unchanged.
            double lnA = intercept.HasValue ? Math.Log(intercept.Value) : c[0];
            double slope = intercept.HasValue ? c[0] : c[1];
            if (double.IsNaN(lnA) || double.IsNaN(slope))
            {
                return false;
            }
            a = Math.Exp(lnA);
            b = slope;
            return true;
        }

        public List<List<double>> matrixX(List<double?> values)
        {
            var X = new List<List<double>>();
            if (!intercept.HasValue)
            {
                X.Add(values.ConvertAll(_ => 1.0));
            }
            // A null x enters the single variable column as 0.
            X.Add(values.ConvertAll(v => v.HasValue ? v.Value : 0));
            return X;
        }

        public List<List<double>> matrixY(List<double?> values)
        {
            // Subtracting ln(intercept) from each ln y makes the fitted curve pass through y =
            // intercept at x = 0.
            double shift = intercept.HasValue ? Math.Log(intercept.Value) : 0;
            return new List<List<double>> { values.ConvertAll(v => Math.Log(v.HasValue ? v.Value : 0) - shift) };
        }

        public MathExpression expression()
        {
            var expr = MathExpression.FunctionLabel();
            // The exponent shows b with four decimals in the invariant culture, so 0.5 is written
            // as e^(0.5000x).
            expr.append(MathExpression.EqualsSign())
                .append(MathExpression._multiplyNum(a, 2, true))
                .AddPrefix(MathExpression.Variable("e^(" + b.ToString("F4", CultureInfo.InvariantCulture) + "x)"));
            return expr;
        }
    }
}
