/*
 * Fits and holds a polynomial trendline. matrixX and matrixY give the rows a fit is solved from,
 * setCoefficients takes the solved coefficients, and once they are set Evaluate computes points
 * while the scale and translate methods rewrite the coefficients in place. A fixed intercept stays
 * out of the fit as c0.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// y = c0 + c1·x + … + cn·x^n of the given order (2 when none is given); a given intercept fixes c0.
    /// The equation can be moved to other units: scaleX(s) gives p(s·x), translateX(d) gives p(x + d),
    /// scaleY(f) gives f·p(x) and translateY(d) gives p(x) + d.
    /// </summary>
    internal class PolynomialRegression : ITrendlineEquation, ITrendlineFormula
    {
        private readonly int degree;
        private readonly double? intercept;
        private List<double> coefficients;

        public PolynomialRegression(double? order = null, double? intercept = null)
        {
            // Absent orders or orders below 1 fall back to 2; fractional orders truncate, so 2.7
            // gives degree 2.
            degree = order.HasValue && order.Value >= 1 ? (int)order.Value : 2;
            this.intercept = intercept;
        }

        public string GetKind()
        {
            return "polynomial";
        }

        public double? Evaluate(double? x)
        {
            if (!x.HasValue || double.IsNaN(x.Value) || coefficients == null)
            {
                return null;
            }
            double result = 0;
            // Horner's rule from the highest coefficient: for [1, 2, 3] and x = 2, 3 becomes 3·2+2
            // = 8, then 8·2+1 = 17.
            for (int k = coefficients.Count - 1; k >= 0; k--)
            {
                result = result * x.Value + coefficients[k];
            }
            return result;
        }

        public bool setCoefficients(List<double> c)
        {
            if (c == null)
            {
                return false;
            }
            var all = new List<double>();
            // The fixed intercept goes first, so with degree 2 and an intercept the caller passes
            // two coefficients, for x and x².
            if (intercept.HasValue)
            {
                all.Add(intercept.Value);
            }
            all.AddRange(c);
            // A wrong count or any NaN rejects the whole list and keeps the earlier coefficients.
            if (all.Count != degree + 1 || all.Exists(double.IsNaN))
            {
                return false;
            }
            coefficients = all;
            return true;
        }

        public List<List<double>> matrixX(List<double?> values)
        {
            var X = new List<List<double>>();
            // One row per power, each holding that power of every x; the constant row is skipped
            // when the intercept is fixed, and a null x is read as 0.
            for (int k = intercept.HasValue ? 1 : 0; k <= degree; k++)
            {
                int power = k;
                X.Add(values.ConvertAll(v => Math.Pow(v.HasValue ? v.Value : 0, power)));
            }
            return X;
        }

        public List<List<double>> matrixY(List<double?> values)
        {
            // Subtracting the fixed intercept leaves the part the fitted terms must account for.
            double shift = intercept.HasValue ? intercept.Value : 0;
            return new List<List<double>> { values.ConvertAll(v => (v.HasValue ? v.Value : 0) - shift) };
        }

        public PolynomialRegression clone()
        {
            var copy = new PolynomialRegression(degree, intercept);
            copy.coefficients = coefficients == null ? null : new List<double>(coefficients);
            return copy;
        }

        public void scaleX(double s)
        {
            // Multiplying c_k by s^k gives p(s·x); this and the other transforms need coefficients
            // already set.
            for (int k = 0; k < coefficients.Count; k++)
            {
                coefficients[k] *= Math.Pow(s, k);
            }
        }

        public void translateX(double d)
        {
            var moved = new List<double>();
            // Expands each c_k·(x + d)^k: the new c_j is the sum over k ≥ j of c_k·C(k,
            // j)·d^(k−j).
            for (int j = 0; j < coefficients.Count; j++)
            {
                double sum = 0;
                double binomial = 1;
                for (int k = j; k < coefficients.Count; k++)
                {
                    sum += coefficients[k] * binomial * Math.Pow(d, k - j);
                    // Steps C(k, j) to C(k+1, j); for x² (coefficients [0, 0, 1]) and d = 1 the
                    // result is [1, 2, 1], that is (x + 1)².
                    binomial = binomial * (k + 1) / (k + 1 - j);
                }
                moved.Add(sum);
            }
            coefficients = moved;
        }

        public void scaleY(double f)
        {
            for (int k = 0; k < coefficients.Count; k++)
            {
                coefficients[k] *= f;
            }
        }

        public void translateY(double d)
        {
            coefficients[0] += d;
        }

        public MathExpression expression()
        {
            var expr = MathExpression.FunctionLabel();
            MathExpression tail = expr.append(MathExpression.EqualsSign());
            // Terms run from the highest power down; only the first uses _multiplyNum, later ones
            // _addNum, and power 1 is written as plain x.
            for (int k = coefficients.Count - 1; k >= 1; k--)
            {
                tail = tail.append(k == coefficients.Count - 1
                        ? MathExpression._multiplyNum(coefficients[k], 2, true)
                        : MathExpression._addNum(coefficients[k], 2, true))
                    .AddPrefix(MathExpression.Variable(k == 1 ? "x" : "x^" + k));
            }
            // The constant closes the expression, taking the first-term form when it is the only
            // coefficient.
            tail.append(coefficients.Count == 1
                ? MathExpression._multiplyNum(coefficients[0], 2, false)
                : MathExpression._addNum(coefficients[0], 2, false));
            return expr;
        }
    }
}
