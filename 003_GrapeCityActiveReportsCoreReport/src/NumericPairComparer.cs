/*
 * Sankey plot data whose IsSameEndpoint returns true only when both low and high are not null and
 * not NaN.
 */
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumericPairComparer : SankeyPlotData
    {
        public NumericPairComparer(IDataSource chart, IPlotDefinition2 scope) : base(chart, scope) { }
        protected override bool IsSameEndpoint(AggregateValue low, AggregateValue high) { if ((low == null) || (high == null)) return false; if (NaNChecker.IsNaN(low) || NaNChecker.IsNaN(high)) return false; return true; }
    }
}
