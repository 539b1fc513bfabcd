/*
 * Keeps one shared registry of "LegendViewManagerModel" plugins and turns plugin configuration
 * into a legend layer definition. The static accessor creates the instance on first use, and
 * CreateItem admits only plugins that implement ILegendLayerDefinitionBuilderHost.
 * _legendLayerDefinition asks each resolved host in turn, takes the first non-null definition and
 * otherwise falls back to DefaultLegendLayerDefinition.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// plugin
    /// </summary>
    internal class LegendLayerDefinitionRegistry : PluginRegistryBase<ILegendLayerDefinitionBuilderHost>
    {
        private static LegendLayerDefinitionRegistry instance;
        public const string _pluginType = "LegendViewManagerModel";
        /// <summary>
        /// Synchronized on a static method locks the type, so concurrent first calls still create a
        /// single instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendLayerDefinitionRegistry _buildInLegendLayerDefinitionBuilders()
        {
            if (instance == null)
            {
                instance = new LegendLayerDefinitionRegistry(new List<ILegendLayerDefinitionBuilderHost>(), "LegendViewManagerModel");
            }
            return instance;
        }

        public LegendLayerDefinitionRegistry(List<ILegendLayerDefinitionBuilderHost> items, string pluginType) : base(items, pluginType)
        {
        }

        protected override ILegendLayerDefinitionBuilderHost CreateItem(IPlugin plugin)
        {
            // Plugins of any other kind give null.
            return plugin is ILegendLayerDefinitionBuilderHost ? plugin as ILegendLayerDefinitionBuilderHost : null;
        }

        public ILegendLayerDefinition _legendLayerDefinition(List<IPluginConfig> options, PluginCollection plugins = null)
        {
            var optionItems = Resolve(options, plugins);
            foreach (var item in optionItems)
            {
                // Hosts are asked in the order Resolve returns them, and a null result moves on to
                // the next.
                var foundLayerDefinition = item.item._buildLegendLayerDefinition(item.option);
                if (foundLayerDefinition != null)
                {
                    return foundLayerDefinition;
                }
            }
            return new DefaultLegendLayerDefinition();
        }
    }
}
