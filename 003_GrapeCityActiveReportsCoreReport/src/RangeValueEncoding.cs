/*
 * Abstract encoding over a pair of lower and upper field definitions, always built without a sort.
 * Its identifier joins the two field names and its label joins the two labels, each with a fixed
 * separator between them. Both bounds must be non-null when either value is read.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal abstract class RangeValueEncoding : EncodingBase, IRangeValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        public RangeValueEncoding(IPlotDefinition2 plotDefinition, IDataFieldDefinition lowerFieldDefinition, IDataFieldDefinition upperFieldDefinition, bool excludeNulls) : base(plotDefinition, excludeNulls, null) {
            _lowerFieldDefinition = lowerFieldDefinition;
            _upperFieldDefinition = upperFieldDefinition;
        }

        public IDataFieldDefinition _lowerFieldDefinition { get; private set; }

        public IDataFieldDefinition _upperFieldDefinition { get; private set; }

        public override string _getIdentifier() {
            return _lowerFieldDefinition._dataField._name + TextResources.DecodeText("", 62219) + _upperFieldDefinition._dataField._name;
        }

        public override string _getLabel() {
            return _lowerFieldDefinition._label + TextResources.DecodeText("", 60262) + _upperFieldDefinition._label;
        }
    }
}
