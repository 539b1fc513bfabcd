/*
 * Keeps an ordered set of data-source builder plugins and asks each in turn to build a data
 * source, returning the first non-null result. The entries come from the base class's Resolve,
 * given the call's plugin configs and create options. CreateItem narrows plugins to
 * IDataSourceBuilder instances.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class DataSourceBuilderRegistry : PluginRegistryBase<IDataSourceBuilder>
    {
        public const string _pluginType = "DataSource";
        private static DataSourceBuilderRegistry defaultBuilders;

        /// <summary>
        /// Synchronized serialises callers, so concurrent first calls create only one default
        /// registry. It is then cached in a static field and holds just
        /// ItemsDataSourceBuilder._defaultDataSourceBuilder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static DataSourceBuilderRegistry _defaultBuildInDataSourceBuilders()
        {
            if (DataSourceBuilderRegistry.defaultBuilders == null)
            {
                DataSourceBuilderRegistry.defaultBuilders = new DataSourceBuilderRegistry(new List<IDataSourceBuilder>()
        {
          (IDataSourceBuilder) ItemsDataSourceBuilder._defaultDataSourceBuilder
        }, TextResources.DecodeText("", 59136));
            }
            return DataSourceBuilderRegistry.defaultBuilders;
        }

        public DataSourceBuilderRegistry(List<IDataSourceBuilder> builders, string pluginType)
          : base(builders, pluginType)
        {
        }

        /// <summary>
        /// Plugins that are not IDataSourceBuilder map to null.
        /// </summary>
        protected override IDataSourceBuilder CreateItem(IPlugin plugin)
        {
            return plugin is IDataSourceBuilder ? (plugin as IDataSourceBuilder) : (IDataSourceBuilder)null;
        }

        /// <summary>
        /// Builders run in resolved order; the first to return non-null wins and later builders are
        /// not asked. If none succeeds, the result is null.
        /// </summary>
        public IDataSource _buildDataSource(IDataColumn dataField, List<IPluginConfig> dataSourceOptions, PluginCollection createOptions = null)
        {
            foreach (PluginEntry<IDataSourceBuilder> entry in this.Resolve(dataSourceOptions, createOptions))
            {
                IDataSource dataSource = entry.item._buildDataSource(dataField, createOptions);
                if (dataSource != null)
                    return dataSource;
            }
            return (IDataSource)null;
        }

        /// <summary>
        /// The same first-non-null search, but for sliced data. createOptions only affect
        /// resolution and are not passed to the builders.
        /// </summary>
        public IDataSource _buildDataSourceWithSlices(ISlice slicedDataField, List<IPluginConfig> dataSourceOptions, PluginCollection createOptions = null)
        {
            foreach (PluginEntry<IDataSourceBuilder> entry in this.Resolve(dataSourceOptions, createOptions))
            {
                IDataSource dataSource = entry.item._buildDataSourceWithSlices(slicedDataField);
                if (dataSource != null)
                    return dataSource;
            }
            return (IDataSource)null;
        }
    }
}
