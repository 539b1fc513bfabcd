/*
 * Holds the finished sankey encodings. The base set receives the category link encoding, the five
 * legend-typed encodings, and the text and tooltip lists. The detail and value lists are stored
 * here instead. SankeyEncodingBuilder.CreateDefinition fills it from a SankeyEncodingSet. Both
 * list properties are read-only outside the constructor, and this class keeps the list objects it
 * is given rather than copying them.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyEncodingDefinition : EncodingDefinitionSet<ISankeyCategoryEncoding, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition>, ISankeyEncodings
    {
        public SankeyEncodingDefinition(ISankeyCategoryEncoding sankeyCategoryEncodingDefinition, List<IDetailEncoding> detailEncodingDefinitions, List<IValueEncoding> valueEncodingDefinitions, ILegendDefinition colorEncodingDefinition, ILegendDefinition sizeEncodingDefinition, ILegendDefinition shapeEncodingDefinition, ILegendDefinition backgroundColorEncodingDefinition, ILegendDefinition lightnessEncodingDefinition, List<IAggregatedFieldEncoding> textEncodingDefinitions, List<IAggregatedFieldEncoding> tooltipEncodingDefinitions) : base(sankeyCategoryEncodingDefinition, colorEncodingDefinition, sizeEncodingDefinition, shapeEncodingDefinition, backgroundColorEncodingDefinition, lightnessEncodingDefinition, textEncodingDefinitions, tooltipEncodingDefinitions) { _detailEncodingDefinitions = detailEncodingDefinitions; _valueEncodingDefinitions = valueEncodingDefinitions; }
        /// <summary>
        /// Returns the category encoding that the constructor passed to the base set, typed as a
        /// sankey link encoding.
        /// </summary>
        public ISankeyCategoryEncoding _getSankeyCategoryEncodingDefinition() { return categoryEncoding; }
        public List<IDetailEncoding> _detailEncodingDefinitions { get; private set; }
        public List<IValueEncoding> _valueEncodingDefinitions { get; private set; }
    }
}
