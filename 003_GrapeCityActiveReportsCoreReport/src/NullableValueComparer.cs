/*
 * Sankey plot data whose IsSameEndpoint returns true when low is not null and not NaN, and which
 * ignores high completely.
 */
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableValueComparer : SankeyPlotData
    {
        public NullableValueComparer(IDataSource chart, IPlotDefinition2 scope) : base(chart, scope) { }
        protected override bool IsSameEndpoint(AggregateValue low, AggregateValue high) { if (low == null) return false; if (NaNChecker.IsNaN(low)) return false; return true; }
    }
}
