/*
 * Bundles the encoding definitions of a chart: the lists of detail and value encodings are held
 * here, while the color, shape, size, text and tooltip legend definitions and the text and tooltip
 * field lists go to the base set.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class EncodingDefinitions : EncodingDefinitionSet<ICategoryEncoding, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition, ILegendDefinition>, IEncodingsDefinition3, IEncodingsDefinition2
    {

        private List<IDetailEncoding> detailEncodingDefinitions;

        private List<IValueEncoding> valueEncodingDefinitions;

        /// <summary>
        /// The base receives null for its category encoding; detail and value encodings are kept
        /// only in this class's two lists.
        /// </summary>
        public EncodingDefinitions(List<IDetailEncoding> details, List<IValueEncoding> values, ILegendDefinition color, ILegendDefinition shape, ILegendDefinition size, ILegendDefinition text, ILegendDefinition tooltip, List<IAggregatedFieldEncoding> textFields, List<IAggregatedFieldEncoding> tooltipFields) : base(null, color, shape, size, text, tooltip, textFields, tooltipFields)
        {
            _detailEncodingDefinitions = details;
            _valueEncodingDefinitions = values;
        }

        /// <summary>
        /// The setters are private, so both lists stay the references given to the constructor.
        /// </summary>
        public List<IDetailEncoding> _detailEncodingDefinitions
        {
            get
            {
                return detailEncodingDefinitions;
            }
            private set
            {
                detailEncodingDefinitions = value;
            }
        }

        public List<IValueEncoding> _valueEncodingDefinitions
        {
            get
            {
                return valueEncodingDefinitions;
            }
            private set
            {
                valueEncodingDefinitions = value;
            }
        }

    }

}
