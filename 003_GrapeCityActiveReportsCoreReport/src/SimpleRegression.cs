/*
 * Fits a straight line, intercept plus slope times x, by least squares from four running sums,
 * treating a null x or y as 0. When the equation already fixes an intercept, only the slope is
 * solved and returned; otherwise the list holds intercept then slope. A NaN result gives null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SimpleRegression<TEquation> : TrendModelBase<TEquation> where TEquation : ExponentialModel
    {
        public SimpleRegression(TEquation equation, List<double?> x, List<double?> y)
            : base(equation, x, y)
        {
        }

        protected override List<double> SolveCoefficients(List<double?> x, List<double?> y)
        {
            var xValues = x.Map(_ => _.HasValue ? _.Value : 0.0);
            var yValues = y.Map(_ => _.HasValue ? _.Value : 0.0);
            var count = xValues.Count;
            double sumX = 0.0, sumY = 0.0, sumXX = 0.0, sumXY = 0.0;
            for (var i = 0;i < count;i++)
            {
                sumX += xValues.Get(i);
                sumY += yValues.Get(i);
                sumXY += xValues.Get(i) * yValues.Get(i);
                sumXX += xValues.Get(i) * xValues.Get(i);
            }

            if (FittedEquation.intercept.HasValue)
            {
                // With intercept b fixed, a = (Σxy − b·Σx)/Σxx; for x=[1,2,3], y=[2,4,6] and b=0
                // this is 28/14 = 2.
                double a = (sumXY - FittedEquation.intercept.Value * sumX) / sumXX;
                if (DoubleHelper.isNaN(a))
                {
                    return null;
                }
                var b = new List<double>();
                b.Push(new double[] { a });
                return b;
            }

            // Example: x=[1,2,3], y=[2,4,6] give sums 6, 12, 28 and 14 and denominator 3·14−36=6,
            // so intercept (168−168)/6 = 0 and slope (84−72)/6 = 2.
            var intercept = (sumXX * sumY - sumX * sumXY) / (count * sumXX - sumX * sumX);
            var slope = (count * sumXY - sumX * sumY) / (count * sumXX - sumX * sumX);
            if (DoubleHelper.isNaN(intercept) || DoubleHelper.isNaN(slope))
            {
                return null;
            }
            return new List<double> { intercept, slope };
        }
    }
}
