/*
 * Keeps a lazily created, process-wide registry of category filter builders seeded with one
 * NotNullFilter. It turns a list of plugin configs into a single filter by asking each resolved
 * builder in turn for one, and it fails when none produces a filter.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CategoryFilterBuilders : PluginRegistryBase<ITextBuilder>
    {
        private static CategoryFilterBuilders _instance;
        public const string _pluginType = "CategoryFilter";

        /// <summary>
        /// Synchronized locks on the type, so concurrent first calls still create only one
        /// instance, and every later call returns that same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CategoryFilterBuilders _defaultBuildInFilterBuilders()
        {
            if (null == _instance)
                _instance = new CategoryFilterBuilders(new System.Collections.Generic.List<ITextBuilder>()
                {
                    new NotNullFilter()
                }, TextResources.DecodeText("", 62335));
            return _instance;
        }

        public CategoryFilterBuilders(System.Collections.Generic.List<ITextBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        /// <summary>
        /// A plugin that does not implement ITextBuilder maps to null instead of causing a cast
        /// failure.
        /// </summary>
        protected override ITextBuilder CreateItem(IPlugin plugin)
        {
            if (!(plugin is ITextBuilder)) return null;
            return (ITextBuilder) plugin;
        }

        /// <summary>
        /// Returns the first non-null filter built by the entries Resolve yields for configs and
        /// plugins, so the order Resolve yields decides which builder wins; throws when no entry
        /// comes back or every builder returns null.
        /// </summary>
        public IFilterable _filter(System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
        {
            foreach (PluginEntry<ITextBuilder> entry in Resolve(configs, plugins))
            {
                IFilterable filter = entry.item.build();
                if (null != filter)
                    return filter;
            }

            throw new ChartTypeException(ErrorCode.NoMatchCustomFilter);
        }
    }
}
