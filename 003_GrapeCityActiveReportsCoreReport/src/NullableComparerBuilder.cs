/*
 * A data builder whose CreatePlotData wraps the chart data source and plot definition in a
 * NullableValueComparer, and which shares one default instance.
 */
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableComparerBuilder : SankeyPlotDataBuilder
    {
        protected override IPlotData CreatePlotData(IPlotDefinition2 scope, IDataSource chart) { return new NullableValueComparer(chart, scope); }
        public static readonly NullableComparerBuilder _defaultBuilder = new NullableComparerBuilder();
    }
}
