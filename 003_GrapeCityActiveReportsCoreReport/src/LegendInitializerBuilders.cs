/*
 * Registers the builders that create legend initializers and finds the first initializer that fits
 * a given legend. A shared instance is created on first request with only the default builder, and
 * the synchronized method ensures that concurrent first calls create it only once.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendInitializerBuilders : PluginRegistryBase<ILegendInitializerBuilderHost>
    {
        private static LegendInitializerBuilders _; public const string _pluginType = "LegendInitializerBuilder";

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendInitializerBuilders _buildInLegnedInitializerBuilders()
        {
            if ((_ == null))
            {
                _ = new LegendInitializerBuilders(new List<ILegendInitializerBuilderHost>()
                {
                    (ILegendInitializerBuilderHost)new DefaultLegendInitializerBuilder()
                }, QueryInterface.COMPATIBLE);
            }
            return _;
        }

        public LegendInitializerBuilders(List<ILegendInitializerBuilderHost> builders, string build) : base(builders, build)
        {
        }

        protected override ILegendInitializerBuilderHost CreateItem(IPlugin n)
        {
            // Plugins that are not initializer builder hosts map to null.
            if ((!(n as ILegendInitializerBuilderHost == null)))
            {
                return n as ILegendInitializerBuilderHost;
            }

            return null;
        }

        public ILegendInitializer _findLegendInitializer(ILegend legend, List<IPluginConfig> def, PluginCollection pluginCollection)
        {
            foreach (var item in Resolve(def, pluginCollection))
            {
                // Builders are tried in the order Resolve yields them, and the first non-null
                // initializer is returned; if none matches, the result is null.
                var _ = item.item._buildLegendInitializer(legend);
                if ((!(_ == null)))
                {
                    return _;
                }
            }

            return null;
        }
    }
}
