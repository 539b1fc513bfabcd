/*
 * Registry of legend view builders. The shared default starts with an empty builder list, and
 * builders resolved from a plot's plugins are tried first. The caller's default builder is used
 * when none of them produces a view.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendViewBuilderRegistry : PluginRegistryBase<ILegendViewBuilder>
    {
        private static LegendViewBuilderRegistry _defaultRegistry;

        public const string _pluginType = "LegendViewBuilder";

        /// <summary>
        /// Synchronized guards the lazy creation so only one default registry is built. Its type
        /// name comes from a resource text.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendViewBuilderRegistry _defaultBuildInLegendViewBuilders()
        {
            if (_defaultRegistry == null)
            {
                _defaultRegistry = new LegendViewBuilderRegistry(new List<ILegendViewBuilder>(), TextResources.DecodeText("", 58226));
            }
            return _defaultRegistry;
        }

        public LegendViewBuilderRegistry(List<ILegendViewBuilder> items, string type) : base(items, type)
        {
        }

        /// <summary>
        /// A plugin that does not implement ILegendViewBuilder maps to null.
        /// </summary>
        protected override ILegendViewBuilder CreateItem(IPlugin item)
        {
            if (item is ILegendViewBuilder cast)
            {
                return cast;
            }
            return null;
        }

        /// <summary>
        /// Once every resolved builder has returned null, the result is whatever defaultBuilder
        /// returns, so defaultBuilder must be non-null.
        /// </summary>
        public ILegendView _legendView(IPlotView2 plotView, ILegend legend, ILegendViewBuilder defaultBuilder, List<IPluginConfig> plugins, PluginCollection store)
        {
            var builders = Resolve(plugins, store);
            foreach (PluginEntry<ILegendViewBuilder> item in builders)
            {
                ILegendView view = item.item._buildLegendView(plotView, legend);
                if (view != null)
                {
                    return view;
                }
            }
            return defaultBuilder._buildLegendView(plotView, legend);
        }
    }
}
