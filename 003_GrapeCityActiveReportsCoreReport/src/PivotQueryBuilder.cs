/*
 * Creates a PivotQuery for a data source only when it is an ItemsSourceCollection, and answers
 * interface queries with itself for a single name obtained from TextResources.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Data;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PivotQueryBuilder : IQueryBuilderHost, IInterfaceQuery
    {
        public IQueryBuilder _buildQuery(IDataSource data, PluginCollection context)
        {
            // Any other data source type gives null rather than a query.
            if (data is ItemsSourceCollection itemsSource)
                return new PivotQuery(itemsSource, context);
            else
                return null;
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 62113))
                return this;
            return null;
        }

        public static readonly PivotQueryBuilder _defaultBuilder = new PivotQueryBuilder();
    }
}
