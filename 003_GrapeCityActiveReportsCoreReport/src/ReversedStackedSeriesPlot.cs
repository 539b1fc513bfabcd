/*
 * Accumulates stacked values in reverse series order: the series list is sliced and reversed, then
 * passed to the base accumulation with the other two arguments unchanged.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReversedStackedSeriesPlot : StackedSeriesPlot
    {
        protected override void AccumulateSeriesValues(List<ICartesianSeriesView> a, string b, string c)
        {
            var d= ArrayExtensions.reverse(ArrayExtensions.slice(a));
            base.AccumulateSeriesValues(d, b, c);
        }
    }
}
