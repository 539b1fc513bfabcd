/*
 * Holds the legend definition builders and picks the first one that produces a legend for an
 * encoding. A single lazily created instance is registered with the numeric, bin, field and number
 * builders. _findEncodingLegendDefinition walks the items returned by the inherited Resolve for
 * the given configs and plugins, and passes each one its option. It stops at the first non-null
 * definition, so where builders accept the same legend type, the order of that sequence decides
 * which one wins.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendBuilderRegistry : PluginRegistryBase<ILegendDefinitionBuilder>
    {
        private static LegendBuilderRegistry instance;

        public const string _pluginType = "LegendDefinitionBuilder";

        /// <summary>
        /// Synchronized ensures that concurrent first calls create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendBuilderRegistry _buildInEncodingLegendDefinitionBuilders()
        {
            if (instance == null)
            {
                // Color encodings are accepted by both the numeric and the bin builder, and Size
                // by both the bin and the number builder; whichever comes first in the resolved
                // order takes precedence.
                instance = new LegendBuilderRegistry(new List<ILegendDefinitionBuilder>
                {
                    NumericEncodingLegendBuilder._legendEncodingDefinitionBuilder,
                    BinEncodingLegendBuilder._legendEncodingDefinitionBuilder,
                    FieldEncodingLegendBuilder._legendEncodingDefinitionBuilder,
                    NumberEncodingLegendBuilder._legendEncodingDefinitionBuilder
                }, "WELRANIA.ActiveReports.Core.ReportItems.Chart.Model.Internal.LegendEncodingDefinitionBuilder");
            }
            return instance;
        }

        public LegendBuilderRegistry(List<ILegendDefinitionBuilder> builders, string name) : base(builders, name)
        {
        }

        /// <summary>
        /// Plugins that are not an ILegendDefinitionBuilder map to null.
        /// </summary>
        protected override ILegendDefinitionBuilder CreateItem(IPlugin plugin)
        {
            if (plugin is ILegendDefinitionBuilder)
            {
                return plugin as ILegendDefinitionBuilder;
            }
            return null;
        }

        public ILegendDefinition _findEncodingLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding, IEncodingsDefinitionWritable encodings, List<IPluginConfig> configs, PluginCollection plugins)
        {
            foreach (var entry in Resolve(configs, plugins))
            {
                var builder = entry.item;
                var definition = builder._buildLegendDefinition(plotDefinition, encoding, encodings, entry.option);
                // Null from a builder means it declined, so the loop continues; null is returned
                // when no builder produces a definition.
                if (definition != null)
                {
                    return definition;
                }
            }
            return null;
        }
    }
}
