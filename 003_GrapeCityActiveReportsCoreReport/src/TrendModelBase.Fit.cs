using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class TrendModelBase<TEquation>
    {
        /// <summary>
        /// Fits the equation to the points: the solved coefficients are handed to the equation, and
        /// R-squared is computed once it accepts them.
        /// </summary>
        protected TrendModelBase(TEquation equation, List<double?> x, List<double?> y)
        {
            FittedEquation = equation;
            List<double> coefficients = SolveCoefficients(x, y);
            if (coefficients != null && FittedEquation.setCoefficients(coefficients))
            {
                _updated = true;
                _rs = CalculateRsquare(x, y);
            }
        }
    }
}
