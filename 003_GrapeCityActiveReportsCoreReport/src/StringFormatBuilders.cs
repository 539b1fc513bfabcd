/*
 * Keeps a lazily created, process-wide registry of string format builders seeded with one
 * LabelFormatter. It turns plugin configs into a single formatter by asking each resolved builder
 * in turn and taking the first result that is not null.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StringFormatBuilders : PluginRegistryBase<IPathBuilder>
    {
        private static StringFormatBuilders _instance;
        public const string _pluginType = "StringFormat";

        /// <summary>
        /// The type-level lock of Synchronized makes the first creation happen once even under
        /// concurrent calls, and later calls return the cached registry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static StringFormatBuilders _defaultBuildInstringFormatBuilders()
        {
            if (null == _instance)
                _instance = new StringFormatBuilders(new System.Collections.Generic.List<IPathBuilder>()
                {
                    new LabelFormatter()
                }, TextResources.DecodeText("", 57592));

            return _instance;
        }

        public StringFormatBuilders(System.Collections.Generic.List<IPathBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        /// <summary>
        /// Plugins that are not IPathBuilder instances give null here rather than an invalid cast.
        /// </summary>
        protected override IPathBuilder CreateItem(IPlugin plugin)
        {
            if (!(plugin is IPathBuilder)) return null;
            return (IPathBuilder) plugin;
        }

        /// <summary>
        /// The order of the entries from Resolve decides the winner: the first builder that returns
        /// a formatter ends the loop. An exception is thrown if Resolve yields nothing or if every
        /// builder returns null.
        /// </summary>
        public IFormatter _stringFormating(System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
        {
            foreach (PluginEntry<IPathBuilder> entry in Resolve(configs, plugins))
            {
                IFormatter formatter = entry.item.build();
                if (null != formatter)
                    return formatter;
            }

            throw new ChartTypeException(ErrorCode.NoMatchCustomFilter);
        }
    }
}
