/*
 * Wraps the x field definition with its own sort and null-exclusion flag; its identifier and label
 * come straight from the field's name and label. FieldValueEncodingBuilder creates it from the
 * first field name and the first sort order.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class XFieldEncoding : PlotDefinitionHolder, IXFieldEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        private readonly IDataFieldDefinition _dataFieldDefinition;

        public XFieldEncoding(IPlotDefinition2 plotDefinition, IDataFieldDefinition dataFieldDefinition, ISortDefinition sortDefinition, bool excludeNulls) : base(plotDefinition) {
            _excludeNulls = excludeNulls;
            _sortDefinition = sortDefinition;
            _dataFieldDefinition = dataFieldDefinition;
        }

        /// <summary>
        /// Set once at construction, like the sort; nothing in this class changes either value
        /// afterwards.
        /// </summary>
        public bool _excludeNulls { get; private set; }

        public ISortDefinition _sortDefinition { get; private set; }

        public IDataFieldDefinition _getXDataFieldDefinition() {
            return _dataFieldDefinition;
        }

        public string _getIdentifier() {
            return _dataFieldDefinition._dataField._name;
        }

        public string _getLabel() {
            return _dataFieldDefinition._label;
        }
    }
}
