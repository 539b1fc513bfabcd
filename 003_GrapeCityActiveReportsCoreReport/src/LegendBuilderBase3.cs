/*
 * Common base for the legend builders: each subclass overrides _buildLegendDefinition and starts
 * from ResolveLegendType, which maps an encoding's runtime type to a legend type.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendBuilderBase3 : ILegendDefinitionBuilder
    {
        public abstract ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding,
        IEncodingsDefinitionWritable encodings, IPluginConfig config);

        /// <summary>
        /// The checks run in a fixed order and the first match wins, so an encoding implementing
        /// several of these types gets the earliest one; for example, an IGroupedItems is always
        /// Color even if it is also a BinEncoding. Any other encoding gives null, which each shown
        /// builder treats as no legend.
        /// </summary>
        protected LegendType? ResolveLegendType(IFieldLabel encoding)
        {
            if (encoding is IGroupedItems)
            {
                return LegendType.Color;
            }
            if (encoding is AggregateEncoding)
            {
                return LegendType.Shape;
            }
            if (encoding is BinEncoding)
            {
                return LegendType.Size;
            }
            if (encoding is IAggregateSort)
            {
                return LegendType.BackgroundColor;
            }
            if (encoding is ColorEncoding)
            {
                return LegendType.Lightness;
            }
            return null;
        }

        public virtual IInterfaceQuery queryInterface(string name)
        {
            if (name == "")
            {
                return this;
            }
            return null;
        }
    }
}
