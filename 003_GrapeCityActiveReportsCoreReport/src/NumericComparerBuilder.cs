/*
 * A data builder whose CreatePlotData returns a NumericPairComparer for the data source and
 * definition, and which shares one default instance.
 */
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumericComparerBuilder : SankeyPlotDataBuilder
    {
        protected override IPlotData CreatePlotData(IPlotDefinition2 scope, IDataSource chart) { return new NumericPairComparer(chart, scope); }
        public static readonly NumericComparerBuilder _defaultBuilder = new NumericComparerBuilder();
    }
}
