/*
 * Holds a shared registry of cartesian plot layout builders and asks them in turn for a layout for
 * a plot view. It returns the first non-null layout, or null when none builds one.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class PlotLayoutBuilders : PluginRegistryBase<IPlotLayoutBuilder>
    {
        private static PlotLayoutBuilders defaultInstance;
        public const string _pluginType = "PlotLayout";

        /// <summary>
        /// The registry is created once, under a type-level lock, with three built-in builders:
        /// WaterfallLayout, StackedSeriesPlot and ChartPlotBase2.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static PlotLayoutBuilders defaultBuildInCartesianPlotLayoutBuilders()
        {
            if (defaultInstance == null)
            {
                defaultInstance = new PlotLayoutBuilders(new List<IPlotLayoutBuilder> { new WaterfallLayout(), new StackedSeriesPlot(), new ChartPlotBase2() }, "74f00636-204b-4414-be50-3d18066d458c");
            }

            return defaultInstance;
        }

        public PlotLayoutBuilders(List<IPlotLayoutBuilder> builders, string id) : base(builders, id)
        {
        }

        protected override IPlotLayoutBuilder CreateItem(IPlugin plugin)
        {
            // Plugins of any other kind map to null.
            return plugin is IPlotLayoutBuilder ? plugin as IPlotLayoutBuilder : null;
        }

        public IPlotLayout _cartesianPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> configs, PluginCollection plugins = null)
        {
            foreach (var entry in Resolve(configs, plugins))
            {
                // The same configs used to resolve the builders are also passed to each builder.
                var layout = entry.item.buildPlotLayout(plotView, configs);

                if (layout != null)
                {
                    return layout;
                }
            }

            return null;
        }
    }
}
