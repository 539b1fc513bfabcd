/*
 * Mutable state that ChartEncodingBuilder fills during a build. It adds category, detail and value
 * encoding slots to the settings inherited from EncodingSettings. The two lists start empty, so
 * reading them before assignment yields empty lists rather than null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartEncodingState : EncodingSettings, IEncodingsDefinition, IEncodingsDefinitionWritable
    {
        public ChartEncodingState()
        {
            _detailEncodingDefinitions = new List<IDetailEncoding>();
            _valueEncodingDefinitions = new List<IValueEncoding>();
        }

        #region _categoryEncodingDefinition

        /// <summary>
        /// A null value means the chart has no category, and ChartEncodingBuilder then tries
        /// non-aggregating value encodings first.
        /// </summary>
        public ICategoryEncodingDefinition _categoryEncodingDefinition
        {
            get;
            set;
        }

        #endregion _categoryEncodingDefinition
        #region _detailEncodingDefinitions

        public List<IDetailEncoding> _detailEncodingDefinitions
        {
            get;
            set;
        }

        #endregion _detailEncodingDefinitions
        #region _valueEncodingDefinitions

        public List<IValueEncoding> _valueEncodingDefinitions
        {
            get;
            set;
        }

        #endregion _valueEncodingDefinitions
    }
}
