/*
 * Value encoding that pairs a value field with the x field encoding built alongside it; its
 * identifier is the value field's name and its label is that field's label.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class FieldValueEncoding : EncodingBase, IXDataFieldEncoding, IXAxisValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        /// <summary>
        /// The x-axis field with its own sort, kept separate from the value field below.
        /// </summary>
        private readonly IXFieldEncoding _xFieldEncoding;
        private readonly IDataFieldDefinition _dataFieldDefinition;

        public FieldValueEncoding(IPlotDefinition2 plotDefinition, IXFieldEncoding xFieldEncoding, IDataFieldDefinition dataFieldDefinition, ISortDefinition sortDefinition, bool excludeNulls) : base(plotDefinition, excludeNulls, sortDefinition) {
            _xFieldEncoding = xFieldEncoding;
            _dataFieldDefinition = dataFieldDefinition;
        }

        public IDataFieldDefinition _getDataFieldDefinition() {
            return _dataFieldDefinition;
        }

        public IXFieldEncoding _getXFieldEncodingDefinition() {
            return _xFieldEncoding;
        }

        public override string _getIdentifier() {
            return _dataFieldDefinition._dataField._name;
        }

        public override string _getLabel() {
            return _dataFieldDefinition._label;
        }
    }
}
