/*
 * Keeps one lazily created registry of waterfall overlay builders, seeded with a
 * WaterfallPluginBase and registered under an encoded type name. CreateItem keeps only plugins
 * that implement IWaterfallOverlayBuilder. _waterfall asks the builders that Resolve yields from
 * the plugin configs and context for an overlay, and returns the first one that is not null.
 */
using GrapeCity.ActiveReports.Core.Rendering.Chart.Layout;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Dom.Layout;
using GrapeCity.ActiveReports.Core.ReportItems.ColorTheme;
using GrapeCity.ActiveReports.Core.ReportItems.Layout;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WaterfallPluginRegistry : PluginRegistryBase<IWaterfallOverlayBuilder>
    {
        public const string _pluginType = "Waterfall";

        /// <summary>
        /// Synchronized on a static method lets only one thread at a time run the null check and
        /// the creation, so concurrent first calls still produce a single registry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static WaterfallPluginRegistry _builders()
        {
            if (_instance == null)
            {
                _instance = new WaterfallPluginRegistry(new List<IWaterfallOverlayBuilder> { new WaterfallPluginBase() }, TextResources.DecodeText("谰敤敲犥搂嶷憷攤呣拞搄敆拞搄歾搄", 63730));
            }
            return _instance;
        }
        private static WaterfallPluginRegistry _instance;

        public WaterfallPluginRegistry(List<IWaterfallOverlayBuilder> defaultPlugins, string type) : base(defaultPlugins, type)
        {
        }
        /// <summary>
        /// A plugin that does not implement the builder interface yields null here rather than
        /// throwing.
        /// </summary>
        protected override IWaterfallOverlayBuilder CreateItem(IPlugin plugin)
        {
            return plugin is IWaterfallOverlayBuilder ? (IWaterfallOverlayBuilder)plugin : null;
        }

        /// <summary>
        /// The order in which Resolve returns builders decides which one wins, and the result is
        /// null when every builder declines or none are resolved.
        /// </summary>
        public IOverlayDefinition _waterfall(IPlotDefinition2 pc, List<IPluginConfig> options, PluginCollection context)
        {
            foreach (var item in Resolve(options, context))
            {
                var overlay = item.item._buildWaterfallOverlayDefinition(pc);
                if (overlay != null)
                {
                    return overlay;
                }
            }
            return null;
        }
    }
}
