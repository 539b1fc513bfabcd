/*
 * Computes smoothed series and trendline fits for chart data. The two PeriodicIndicatorBase
 * subclasses turn paired x/y lists into a PointSeries2 of window averages, sliding the window one
 * point at a time with running sums instead of re-summing each window. The TrendlineModelParam
 * subclasses each hold one curve-type object. When _fit is called, they pass the data to a
 * MultipleRegression or SimpleRegression fitter and keep its equation and R² for _getFunction and
 * _getRSquare, which return null until a fit succeeds.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WeightedAverageModel : PeriodicIndicatorBase
    {
        public WeightedAverageModel(double? a) : base(a)
        {
        }

        /// <summary>
        /// Emits the plain mean of every window of period consecutive y values, placed at the x of
        /// the window's last point. For 5 points and period 3, the output has 3 points:
        /// mean(y0..y2) at x2, then one mean at each of x3 and x4.
        /// </summary>
        public override IPointSeries Calculate(List<double> xValues, List<double> yValues)
        {
            if (xValues == null || yValues == null || xValues.Count != yValues.Count || xValues.Count == 0)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            double period = this.period.Value;
            // The period is capped at Count - 1, so a period of 10 over 5 points becomes 4.
            if (period > xValues.Count - 1)
            {
                period = xValues.Count - 1;
            }

            // This also catches a single input point, where the cap above drops the period to 0.
            if (period <= 0)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            var resultX = new List<double>() { ArrayExtensions.Get(xValues, period - 1) };
            var resultY = new List<double>() { average(yValues, period) };
            double total = ArrayExtensions.Get(resultY, 0);

            for (double i = period; i < xValues.Count; i++)
            {
                resultX.Add(ArrayExtensions.Get(xValues, i));
                // Each step adds the entering value and removes the leaving one, each divided by
                // period. This keeps total equal to the current window's mean without another
                // pass.
                total += (ArrayExtensions.Get(yValues, i) - ArrayExtensions.Get(yValues, i - period)) / period;
                resultY.Add(total);
            }

            return new PointSeries2(resultX, resultY);
        }

        /// <summary>
        /// Sums the first n items of A and divides by n. Callers must ensure A has at least n
        /// items.
        /// </summary>
        private double average(List<double> A, double n)
        {
            double num = 0.0;
            for (int i = 0; i < n; num += A[i], i++) ;
            return num / n;
        }
    }

    internal class ExponentialAverageModel : PeriodicIndicatorBase
    {
        public ExponentialAverageModel(double? a) : base(a)
        {
        }

        /// <summary>
        /// Averages each window with weights 1..period, so the newest point weighs most. Lists that
        /// are null, empty or of unequal length, and period caps, are handled as in the model
        /// above.
        /// </summary>
        public override IPointSeries Calculate(List<double> xValues, List<double> yValues)
        {
            if (xValues == null || yValues == null || xValues.Count != yValues.Count || xValues.Count == 0)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            double period = this.period.Value;
            if (period > xValues.Count - 1)
            {
                period = xValues.Count - 1;
            }

            if (period <= 0)
            {
                return new PointSeries2(new List<double>(), new List<double>());
            }

            double total = 0;
            double total2 = 0;
            for (int i = 0; i < period; i++)
            {
                double w = i + 1;
                total += w * ArrayExtensions.Get(yValues, i);
                total2 += ArrayExtensions.Get(yValues, i);
            }

            // f is the sum of the weights 1..period. For period 3 and y = [1,2,3,4], total = 1+4+9
            // = 14 and f = 6, so the first value is 14/6. The next step gives total = 14 + 3*4 - 6
            // = 20, which equals 1*2 + 2*3 + 3*4.
            double f = period * (period + 1) / 2;
            var resultX = new List<double> { ArrayExtensions.Get(xValues, period - 1) };
            var resultY = new List<double> { total / f };

            for (double j = period; j < xValues.Count; j++)
            {
                // total must be updated before total2 moves to the new window, because the
                // total update reads the old window's sum.
                total = total + period * ArrayExtensions.Get(yValues, j) - total2;
                total2 = total2 + ArrayExtensions.Get(yValues, j) - ArrayExtensions.Get(yValues, j - period);
                resultX.Add(ArrayExtensions.Get(xValues, j));
                resultY.Add(total / (period * (period + 1) / 2));
            }

            return new PointSeries2(resultX, resultY);
        }
    }

    /// <summary>
    /// Base for the fit models. Subclasses implement __init to set regressFunction and
    /// regressRSquare from the data.
    /// </summary>
    internal abstract class TrendlineModelParam
    {
        protected ITrendlineFormula regressFunction;
        protected ConstantRegression regressRSquare;
        protected abstract void __init(List<double?> xi, List<double?> yi);
        public TrendlineModelParam()
        {
            regressFunction = null;
            regressRSquare = null;
        }
        /// <summary>
        /// Inputs that are null, empty or of unequal length are ignored without error. In that case
        /// the fields keep whatever they held before: null on a fresh instance, or the previous
        /// fit.
        /// </summary>
        public void _fit(List<double?> xi, List<double?> yi)
        {
            if (xi == null || yi == null || xi.Count != yi.Count || xi.Count <= 0)
            {
                return;
            }
            this.__init(xi, yi);
        }
        public ITrendlineFormula _getFunction()
        {
            return this.regressFunction;
        }
        public ConstantRegression _getRSquare()
        {
            return this.regressRSquare;
        }
    }

    internal class LinearFitModel : TrendlineModelParam
    {
        private ExponentialRegression curveType;
        public LinearFitModel(double? a = null)
        {
            curveType = new ExponentialRegression(a);
        }
        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // Any missing or non-positive y value skips the fit, so the results stay unset.
            if (ArrayExtensions.AnyMatch(yi, o => !o.HasValue || o <= 0))
            {
                return;
            }

            var fitter = new MultipleRegression<ExponentialRegression>(curveType, xi, yi);
            regressFunction = fitter.equation();
            regressRSquare = fitter.rSquare();
        }
    }

    internal class PolynomialFitModel : TrendlineModelParam
    {
        private PowerModel curveType;
        public PolynomialFitModel(double? a = null, double? b = null)
        {
            curveType = new PowerModel(a, b);
        }

        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // This model fits with no precondition on the values.
            var fitter = new MultipleRegression<PowerModel>(curveType, xi, yi);
            regressFunction = fitter.equation();
            regressRSquare = fitter.rSquare();
        }
    }

    internal class LinearForecastModel : TrendlineModelParam
    {
        private ExponentialModel curveType;
        public LinearForecastModel(double? a = null)
        {
            curveType = new ExponentialModel(a);
        }
        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // This is the only model here that uses SimpleRegression rather than
            // MultipleRegression.
            var fitter = new SimpleRegression<ExponentialModel>(curveType, xi, yi);
            regressFunction = fitter.equation();
            regressRSquare = fitter.rSquare();
        }
    }

    internal class QuadraticFitModel : TrendlineModelParam
    {
        private LogarithmicTrend curveType;
        public QuadraticFitModel()
        {
            curveType = new LogarithmicTrend();
        }
        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // Any missing or non-positive x value skips the fit.
            if (ArrayExtensions.AnyMatch(xi, o => !o.HasValue || o <= 0))
            {
                return;
            }

            var fitter = new MultipleRegression<LogarithmicTrend>(curveType, xi, yi);
            regressFunction = fitter.equation();
            regressRSquare = fitter.rSquare();
        }
    }

    internal class PolynomialForecastModel : TrendlineModelParam
    {
        private PolynomialRegression curveType;
        private double? doTransform;
        private ValueRangeScale mapper;
        private ValueRangeScale yMapper;

        public PolynomialForecastModel(double? a = null, double? b = null)
        {
            curveType = new PolynomialRegression(a, b);
            doTransform = b;
        }

        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // When b was supplied, the data is fitted as given. Otherwise it is rescaled first.
            if (doTransform.HasValue)
            {
                var fitter = new MultipleRegression<PolynomialRegression>(curveType, xi, yi);
                regressFunction = fitter.equation();
                regressRSquare = fitter.rSquare();
                return;
            }

            // mapper and yMapper must be assigned before the Map calls, because xMapper and
            // yyMapper read them.
            mapper = ValueRangeScale.FromSamples(xi);
            yMapper = ValueRangeScale.FromSamples(yi);
            xi = ArrayExtensions.Map(xi, o => xMapper(o));
            yi = ArrayExtensions.Map(yi, o => yyMapper(o));

            var transformFitter = new MultipleRegression<PolynomialRegression>(curveType, xi, yi);
            var equation = transformFitter.equation();
            if (equation != null)
            {
                var transformed = equation.clone();
                // These calls adjust a copy of the fitted equation by the sample ranges. With x
                // samples spanning 10 to 30, they are scaleX(1/20) and translateX(-10). The y
                // range is applied the same way through scaleY and translateY.
                transformed.scaleX(1 / (mapper.MaxValue - mapper.MinValue));
                transformed.translateX(-mapper.MinValue);
                transformed.scaleY(yMapper.MaxValue - yMapper.MinValue);
                transformed.translateY(yMapper.MinValue);
                // The composite keeps the fitted equation together with both scales. Its
                // expression text is taken from the adjusted copy. R² comes from the fit on the
                // rescaled data.
                var transform = new CompositeModel(new List<ITrendlineFormula>() { yMapper.Invert(), equation, mapper });
                transform.setExpression(transformed.expression());
                regressFunction = transform;
                regressRSquare = transformFitter.rSquare();
            }
            else
            {
                // A failed fit clears any earlier result instead of leaving it in place.
                regressFunction = null;
                regressRSquare = null;
            }
        }

        /// <summary>
        /// Used by the Map call in __init to convert each x sample through the scale built from the
        /// x data.
        /// </summary>
        private double? xMapper(double? original)
        {
            return mapper.Evaluate(original);
        }

        private double? yyMapper(double? original)
        {
            return yMapper.Evaluate(original);
        }
    }

    internal class AverageWithoutPeriodModel : TrendlineModelParam
    {
        private PowerRegression curveType;
        public AverageWithoutPeriodModel()
        {
            curveType = new PowerRegression();
        }
        protected override void __init(List<double?> xi, List<double?> yi)
        {
            // Both x and y must be present and positive, otherwise nothing is fitted.
            if (ArrayExtensions.AnyMatch(xi, o => !o.HasValue || o <= 0) || ArrayExtensions.AnyMatch(yi, o => !o.HasValue || o <= 0))
            {
                return;
            }
            var fitter = new MultipleRegression<PowerRegression>(curveType, xi, yi);
            regressFunction = fitter.equation();
            regressRSquare = fitter.rSquare();
        }
    }
}
