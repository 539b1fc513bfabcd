/*
 * Registry of data query builders. The lazily created default holds PivotQueryBuilder's default
 * builder, resolved plugins are tried in order, and the first non-null query builder for a data
 * source is returned.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class QueryBuilderRegistry : PluginRegistryBase<IQueryBuilderHost>
    {
        public const string _pluginType = "Query";

        /// <summary>
        /// Synchronized ensures concurrent first calls build only one default registry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static QueryBuilderRegistry _defaultBuildInQueryBuilders()
        {
            if (_defaultRegistry is null)
            {
                _defaultRegistry = new QueryBuilderRegistry(new List<IQueryBuilderHost>()
                {
                    PivotQueryBuilder._defaultBuilder
                }, "Builtin.Query");
            }
            return _defaultRegistry;
        }

        private static QueryBuilderRegistry _defaultRegistry = null;

        public QueryBuilderRegistry(List<IQueryBuilderHost> items, string type) : base(items, type)
        {
        }

        /// <summary>
        /// A plugin that does not implement IQueryBuilderHost maps to null.
        /// </summary>
        protected override IQueryBuilderHost CreateItem(IPlugin item)
        {
            if (item is IQueryBuilderHost cast)
            {
                return cast;
            }
            return null;
        }

        /// <summary>
        /// store goes both to Resolve and to each builder. Null comes back when every resolved
        /// builder declines.
        /// </summary>
        public IQueryBuilder _dataSourceQuery(IDataSource data, List<IPluginConfig> plugins, PluginCollection store = null)
        {
            var models = Resolve(plugins, store);
            foreach (PluginEntry<IQueryBuilderHost> item in models)
            {
                var builder = item.item._buildQuery(data, store);
                if (builder != null)
                {
                    return builder;
                }
            }
            return null;
        }
    }
}
