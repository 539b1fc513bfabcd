/*
 * Base for indicators that turn paired x and y lists into a derived point series; queryInterface
 * answers null for every name.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    abstract class IndicatorBase : IInterfaceQuery
    {
        public abstract IPointSeries Calculate(List<double> xs, List<double> ys);
        public IInterfaceQuery queryInterface(string name)
        {
            return null;
        }
    }
}
