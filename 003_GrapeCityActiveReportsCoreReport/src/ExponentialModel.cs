/*
 * Three trendline models share one interface. Each stores fitted coefficients through
 * setCoefficients, evaluates the curve at an x value with Evaluate, and renders the curve as a
 * MathExpression label with expression. LogarithmicTrend and PowerModel also build basis rows
 * (matrixX) and a target row (matrixY) that a caller can fit coefficients against, while
 * ExponentialModel returns null from both. setCoefficients must succeed before Evaluate or
 * expression is called, because both read the stored list. PowerModel's curve is a constant plus
 * cosine and sine terms at whole multiples of one base frequency.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExponentialModel : ITrendlineEquation, ITrendlineFormula
    {
        /// <summary>
        /// Holds the constant and the slope once setCoefficients accepts them, and is null until
        /// then.
        /// </summary>
        private List<double> _coefficients;
        private double? _intercept;

        /// <summary>
        /// The setter ignores any value that DoubleHelper.TypeOf does not report as "number", so a
        /// rejected value keeps the previous intercept. A set intercept fixes the constant term in
        /// setCoefficients.
        /// </summary>
        public double? intercept
        {
            get
            {
                return _intercept;
            }
            set
            {
                if (DoubleHelper.TypeOf(value) != "number")
                {
                    return;
                }
                _intercept = value;
            }
        }

        public ExponentialModel(double? value = null)
        {
            this.intercept = value;
        }

        public string GetKind()
        {
            // The kind reported is "linear", which matches the straight-line form c0 + c1·x that
            // Evaluate computes.
            return "linear";
        }

        public double? Evaluate(double? x)
        {
            if (DoubleHelper.TypeOf(x) != "number" || DoubleHelper.isNaN(x))
            {
                return null;
            }
            // With stored coefficients [3, 2] and x = 4, the result is 3 + 2·4 = 11.
            var t = ArrayExtensions.Get(this._coefficients, 0) + ArrayExtensions.Get(this._coefficients, 1) * x;
            if (t == null) return null;
            return t;
        }

        /// <summary>
        /// When an intercept is fixed, the input supplies only the slope, so intercept 3 with input
        /// [2, 5] stores [3, 2]. Otherwise the first two input entries are kept and any further
        /// entries are dropped. Null input, or NaN in either kept entry, returns false and leaves
        /// the earlier coefficients in place.
        /// </summary>
        public bool setCoefficients(List<double> coefficients)
        {
            if (coefficients != null)
            {
                if (this.intercept != null)
                {
                    coefficients = new List<double> { this.intercept.Value, ArrayExtensions.Get(coefficients, 0) };
                }
                else
                {
                    coefficients = new List<double> { ArrayExtensions.Get(coefficients, 0), ArrayExtensions.Get(coefficients, 1) };
                }
                if (!DoubleHelper.isNaN(ArrayExtensions.Get(coefficients, 0)) && !DoubleHelper.isNaN(ArrayExtensions.Get(coefficients, 1)))
                {
                    this._coefficients = ArrayExtensions.slice(coefficients);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This model builds no basis rows, so its coefficients can only arrive through
        /// setCoefficients.
        /// </summary>
        public List<List<double>> matrixX(List<double?> x)
        {
            return null;
        }

        public List<List<double>> matrixY(List<double?> y)
        {
            return null;
        }

        public MathExpression expression()
        {
            var eq = MathExpression.FunctionLabel();

            var expr = eq.append(MathExpression.EqualsSign())
                .append(MathExpression._multiplyNum(ArrayExtensions.Get(this._coefficients, 1), 2, true))
                .AddPrefix(MathExpression.Variable("x"));

            // The constant term is written only when it is nonzero, so the label never ends in an
            // added zero.
            if (ArrayExtensions.Get(this._coefficients, 0) != 0)
            {
                expr.append(MathExpression._addNum(ArrayExtensions.Get(this._coefficients, 0), 1, false));
            }

            // Returns the label head eq rather than the result of the append chain.
            return eq;
        }
    }

    internal class LogarithmicTrend : ITrendlineEquation, ITrendlineFormula
    {
        /// <summary>
        /// Index 0 is the constant and index 1 scales log(x). The whole accepted list is kept.
        /// </summary>
        private List<double> _coefficients;

        public string GetKind()
        {
            return "logarithmic";
        }

        public double? Evaluate(double? x)
        {
            if (DoubleHelper.TypeOf(x) != "number" || DoubleHelper.isNaN(x))
            {
                return null;
            }
            // Log is undefined for zero and negative inputs, so those x values yield null instead
            // of a number.
            if (x <= 0)
            {
                return null;
            }
            var t = ArrayExtensions.Get(this._coefficients, 0) + ArrayExtensions.Get(this._coefficients, 1) * MathHelper.log(x);
            return t;
        }

        public bool setCoefficients(List<double> coefficients)
        {
            if (coefficients != null)
            {
                // Only the first two entries are checked, but the full input list is stored.
                if (!DoubleHelper.isNaN(ArrayExtensions.Get(coefficients, 0)) && !DoubleHelper.isNaN(ArrayExtensions.Get(coefficients, 1)))
                {
                    this._coefficients = ArrayExtensions.slice(coefficients);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each row is one basis function over all samples: a row of ones for the constant and a
        /// row of log(x) for the scale. The result has two rows with one column per sample, in the
        /// same order as c0 and c1 in Evaluate.
        /// </summary>
        public List<List<double>> matrixX(List<double?> x)
        {
            var X = new List<List<double>>();
            ArrayExtensions.Push(X, new List<double>[] { ArrayExtensions.Map(x, i => { return 1.0; }) });
            ArrayExtensions.Push(X, new List<double>[] { ArrayExtensions.Map(x, i => { return MathHelper.log(i); }) });
            return X;
        }

        public List<List<double>> matrixY(List<double?> y)
        {
            var Y = new List<List<double>>();
            // Missing y values become 0, so this row keeps one entry per sample, like the rows of
            // X.
            ArrayExtensions.Push(Y, new List<double>[] { ArrayExtensions.Map(y, i => { return i != null ? i.Value : 0; }) });
            return Y;
        }

        public MathExpression expression()
        {
            var expr = MathExpression.FunctionLabel();
            // Unlike ExponentialModel, the constant term is always appended, even when it is zero.
            expr.append(MathExpression.EqualsSign())
                .append(MathExpression._multiplyNum(ArrayExtensions.Get(this._coefficients, 1), ChartDataLoader.GetDoubleValue(28), true))
                .AddPrefix(MathExpression.Variable("x"))
                .append(MathExpression._addNum(ArrayExtensions.Get(this._coefficients, 0), ChartDataLoader.GetDoubleValue(28), false));
            return expr;
        }
    }

    internal class PowerModel : ITrendlineEquation, ITrendlineFormula
    {
        private List<double> _coefficients;
        private double? _order;
        private double? _period;
        /// <summary>
        /// Computed once in the constructor from period. matrixX instead recomputes its frequency
        /// from the current period on each call.
        /// </summary>
        private double _frequency;

        /// <summary>
        /// The setter ignores values that are not numbers or are not positive, and keeps the
        /// previous order.
        /// </summary>
        public double? order
        {
            get
            {
                return _order;
            }
            set
            {
                if (DoubleHelper.TypeOf(value) != "number")
                {
                    return;
                }
                if (value > 0)
                {
                    this._order = value;
                }
            }
        }

        public double? period
        {
            get
            {
                if (this._period == null)
                {
                    // An unset period defaults to twice MathHelpers.TwoPi, which makes the
                    // constructor's _frequency come out as exactly 1.
                    return MathHelpers.TwoPi * 2;
                }
                return this._period;
            }
            set
            {
                // Null and non-positive periods are ignored, so the getter always returns a
                // positive value and the constructor never divides by zero.
                if (value != null && value.Value > 0)
                {
                    this._period = value;
                }
            }
        }

        public PowerModel(double? order = null, double? period = null)
        {
            this.order = order;
            this.period = period;
            this._frequency = 2 * MathHelpers.TwoPi / this.period.Value;
        }

        public string GetKind()
        {
            return "power";
        }

        public double? Evaluate(double? x)
        {
            if (DoubleHelper.TypeOf(x) != "number" || DoubleHelper.isNaN(x))
            {
                return null;
            }
            var result = ArrayExtensions.Get(this._coefficients, 0);
            // Coefficients are laid out as [c0, A1, B1, A2, B2, …], so i = 1 gives harmonic 1 and
            // i = 3 gives harmonic 2. With [1, 2, 3], frequency 1 and x = 0, the result is 1 +
            // 2·cos 0 + 3·sin 0 = 3.
            for (int i = 1; i < this._coefficients.Count; i += 2)
            {
                double division = (i - 1) / 2.0 + 1;
                double A = ArrayExtensions.Get(this._coefficients, i);
                double? cos = _frequency * division * x;
                double B = ArrayExtensions.Get(this._coefficients, i + 1);
                double? sin = _frequency * division * x;

                result += A * MathHelper.cos(cos) + B * MathHelper.sin(sin);
            }
            return result;
        }

        public bool setCoefficients(List<double> coefficients)
        {
            // At least a constant and one cosine coefficient are required. The list is stored
            // without checking that the cosine and sine entries come in pairs.
            if (coefficients != null && coefficients.Count > 1 && !DoubleHelper.isNaN(this._frequency))
            {
                this._coefficients = ArrayExtensions.slice(coefficients);
                return true;
            }

            return false;
        }

        public List<List<double>> matrixX(List<double?> x)
        {
            var X = new List<List<double>>();

            var k = this.order;
            // An unset order, or one below 1, is fitted as a single harmonic.
            if (k == null || k.Value < 1)
            {
                k = 1;
            }

            ArrayExtensions.Push(X, new List<double>[] { ArrayExtensions.Map(x, (_) => 1.0) });
            var frequency = MathHelpers.TwoPi * 2 / this.period.Value;
            double _k = 1;
            // Each whole harmonic up to order adds one cosine row and one sine row. Order 2.5
            // gives harmonics 1 and 2, so X has 1 + 2·2 = 5 rows, in the layout Evaluate reads.
            while (_k <= k)
            {
                var cosx = new List<double>();
                var sinx = new List<double>();

                foreach (double? tvX in x)
                {
                    // A missing x is treated as 0, so its cosine entry is 1 and its sine entry is
                    // 0.
                    var _tvX = tvX.HasValue ? tvX.Value : 0;
                    ArrayExtensions.Push(cosx, new double[] { MathHelper.cos(frequency * _k * _tvX) });
                    ArrayExtensions.Push(sinx, new double[] { MathHelper.sin(frequency * _k * _tvX) });
                }

                ArrayExtensions.Push(X, new List<double>[] { cosx });
                ArrayExtensions.Push(X, new List<double>[] { sinx });

                _k += 1;
            }
            return X;
        }

        public List<List<double>> matrixY(List<double?> y)
        {
            var Y = new List<List<double>>();
            ArrayExtensions.Push(Y, new List<double>[] { ArrayExtensions.Map(y, i => { return i.HasValue ? i.Value : 0; }) });
            return Y;
        }

        public MathExpression expression()
        {
            var expr = MathExpression.FunctionLabel();
            var eq = expr.append(MathExpression.EqualsSign());

            for (int i = 1; i < this._coefficients.Count; i += 2)
            {
                double division = (i - 1) / 2.0 + 1;
                double trigArg = division * this._frequency;
                // The number passed to the formatting calls grows with the harmonic (2 for the
                // first, 3 for the second) and goes through MathHelper.smaller together with
                // ChartDataLoader.GetDoubleValue(40).
                double digits = MathHelper.smaller(division + 1, ChartDataLoader.GetDoubleValue(40));

                // The first pair opens with _multiplyNum, and later pairs use _addNum so that they
                // are joined on as added terms.
                if (i == 1)
                {
                    eq = eq.append(MathExpression._multiplyNum(ArrayExtensions.Get(this._coefficients, i), digits, true));
                }
                else
                {
                    eq = eq.append(MathExpression._addNum(ArrayExtensions.Get(this._coefficients, i), digits, true));
                }

                eq = eq.AddPrefix(MathExpression.Cosine())
                    .AddPrefix(MathExpression._multiplyNum(trigArg, digits, true))
                    .AddPrefix(MathExpression.Variable("x"))
                    .append(MathExpression._addNum(ArrayExtensions.Get(this._coefficients, i + 1), digits, true))
                    .AddPrefix(MathExpression.Sine())
                    .AddPrefix(MathExpression._multiplyNum(trigArg, digits, true))
                    .AddPrefix(MathExpression.Variable("x"));
            }
            // The constant term is appended last, after every harmonic term, and the method
            // returns the label head expr.
            eq.append(MathExpression._addNum(ArrayExtensions.Get(this._coefficients, 0), 1, false));
            return expr;
        }
    }
}
