/*
 * A process-wide registry of overlay definition factories under the "Overlay" plugin type, created
 * lazily on first access. To build a definition, it resolves the factories for the given plugin
 * configs and plugin collection. It then returns the first non-null definition that any of them
 * produces, or null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayBuilders : PluginRegistryBase<IOverlayDefinitionFactory>
    {
        public const string _pluginType = "Overlay";

        private static OverlayBuilders instance;

        public OverlayBuilders(List<IOverlayDefinitionFactory> elements, string type) : base(elements, type)
        {
        }

        /// <summary>
        /// Synchronized makes concurrent first calls wait on a lock held on the type, so only one
        /// instance gets created.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static OverlayBuilders _builders()
        {
            if (instance == null)
            {
                instance = new OverlayBuilders(new List<IOverlayDefinitionFactory>(), _pluginType);
            }
            return instance;
        }

        protected override IOverlayDefinitionFactory CreateItem(IPlugin element)
        {
            // Plugins that are not overlay definition factories map to null.
            return (element is IOverlayDefinitionFactory) ? (element as IOverlayDefinitionFactory) : null;
        }
        public IOverlayDefinition _overlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, List<IPluginConfig> themeColor, PluginCollection plugin)
        {
            foreach (var item in this.Resolve(themeColor, plugin))
            {
                // Each factory gets the option resolved alongside it, and the factory order from
                // Resolve decides which definition wins.
                var overlayDef = item.item._buildOverlayDefinition(plotDefinition, option, item.option);
                if (overlayDef != null)
                {
                    return overlayDef;
                }
            }
            return null;
        }
    }

}
