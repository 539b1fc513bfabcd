/*
 * Holds a trendline's fitted equation and its R², and reports them only while _updated is true,
 * returning default values otherwise. Each concrete subclass supplies SolveCoefficients.
 * CalculateRsquare evaluates FittedEquation at every x and scores the fit as the squared Pearson
 * correlation between observed and fitted y.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class TrendModelBase<TEquation> : ITrendlineResult<TEquation> where TEquation : ITrendlineEquation
    {
        protected TEquation FittedEquation;
        private double? _rs;
        private bool _updated;

        protected abstract List<double> SolveCoefficients(List<double?> x, List<double?> y);

        public TEquation equation()
        {
            if (_updated)
            {
                return FittedEquation;
            }
            // default(TEquation) is null for a reference-type equation, so callers get nothing
            // until the fit is marked updated.
            return default(TEquation);
        }

        public ConstantRegression rSquare()
        {
            if (_updated)
            {
                return new ConstantRegression(_rs);
            }
            return null;
        }

        private double? CalculateRsquare(List<double?> x, List<double?> y)
        {
            if (FittedEquation != null)
            {
                var yregr = x.Map(FittedEquation.Evaluate);
                if (yregr != null)
                {
                    return CalculateCorrs(y, yregr);
                }
            }
            return null;
        }

        private double? CalculateCorrs(List<double?> y1, List<double?> y2)
        {
            if (y1.Count != y2.Count)
            {
                return null;
            }
            // Nulls count as 0. Example: y1=[1,2,3], y2=[2,4,6] give cov 4, disp1 2 and disp2 8,
            // so 16/16 = 1; a constant series makes a dispersion zero, so the ratio divides by
            // zero.
            var y1val = y1.Map(_ => _.HasValue ? _.Value : 0);
            var y2val = y2.Map(_ => _.HasValue ? _.Value : 0);
            double avg1 = y1val.reduce((a, b) => a + b, 0) / y1val.Count;
            double avg2 = y2val.reduce((a, b) => a + b, 0) / y2val.Count;
            double cov = 0, disp1 = 0, disp2 = 0;
            for (var i = 0;i < y1val.Count;i++)
            {
                cov += (y1val.Get(i) - avg1) * (y2val.Get(i) - avg2);
                disp1 += (y1val.Get(i) - avg1) * (y1val.Get(i) - avg1);
                disp2 += (y2val.Get(i) - avg2) * (y2val.Get(i) - avg2);
            }
            return cov * cov / (disp1 * disp2);
        }
    }
}
