/*
 * Registry of overlay legend data model builders. A lazily created shared default holds one
 * DefaultOverlayLegendDataModelBuilder, and plugins are resolved through PluginRegistryBase. The
 * first builder that returns a non-null legend wins.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendDataModelBuilderRegistry : PluginRegistryBase<IOverlayLegendBuilderHost>
    {
        public const string _pluginType = "OverlayLegendDataModel";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create only
        /// one default registry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendDataModelBuilderRegistry _defaultBuildInOverlayLegendDataModelBuilders()
        {
            if (_defaultRegistry is null)
            {
                _defaultRegistry = new LegendDataModelBuilderRegistry(new List<IOverlayLegendBuilderHost>
                {
                    new DefaultOverlayLegendDataModelBuilder()
                }, "Builtin.OverlayLegendDataModel");
            }
            return _defaultRegistry;
        }

        private static LegendDataModelBuilderRegistry _defaultRegistry = null;

        public LegendDataModelBuilderRegistry(List<IOverlayLegendBuilderHost> items, string type) : base(items, type)
        {
        }

        /// <summary>
        /// A plugin that does not implement IOverlayLegendBuilderHost maps to null.
        /// </summary>
        protected override IOverlayLegendBuilderHost CreateItem(IPlugin item)
        {
            if (item is IOverlayLegendBuilderHost cast)
            {
                return cast;
            }
            return null;
        }

        /// <summary>
        /// The overlays parameter is the plot definition handed to each builder. Builders are asked
        /// in the order Resolve returns them, and null comes back when every builder declines or
        /// none resolve.
        /// </summary>
        public ILegend _overlayLegendDataModel(IPlotDefinition2 overlays, List<IPluginConfig> plugins, PluginCollection store = null)
        {
            var models = Resolve(plugins, store);
            foreach (PluginEntry<IOverlayLegendBuilderHost> item in models)
            {
                var builder = item.item._buildOverlayLegendDataModel(overlays);
                if (builder != null)
                {
                    return builder;
                }
            }
            return null;
        }
    }
}
