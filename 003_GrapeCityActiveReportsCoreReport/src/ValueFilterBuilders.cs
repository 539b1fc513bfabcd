/*
 * Keeps a lazily created, process-wide registry of value filter builders seeded with one
 * NotNullFilter. It resolves plugin configs into a single filter by trying each resolved builder
 * in order, and it throws when none of them builds one.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueFilterBuilders : PluginRegistryBase<ITextBuilder>
    {
        private static ValueFilterBuilders _instance;
        public const string _pluginType = "ValueFilter";

        /// <summary>
        /// Synchronized serialises callers on the type, so only one registry is ever created and
        /// every caller shares it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ValueFilterBuilders _defaultBuildInFilterBuilders()
        {
            if (null == _instance)
                _instance = new ValueFilterBuilders(new System.Collections.Generic.List<ITextBuilder>()
                {
                    new NotNullFilter()
                }, TextResources.DecodeText("", 59262));

            return _instance;
        }

        public ValueFilterBuilders(System.Collections.Generic.List<ITextBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        /// <summary>
        /// A plugin without ITextBuilder yields null instead of failing the cast.
        /// </summary>
        protected override ITextBuilder CreateItem(IPlugin plugin)
        {
            if (!(plugin is ITextBuilder)) return null;
            return (ITextBuilder) plugin;
        }

        /// <summary>
        /// Takes the first filter that is not null from the builders Resolve yields for configs and
        /// plugins, so their order picks the result; an empty resolution or all-null builds raise
        /// the exception below.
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
