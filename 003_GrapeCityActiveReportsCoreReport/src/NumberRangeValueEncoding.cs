/*
 * Range encoding whose lower and upper bounds are number fields; identifier, label and null
 * handling are inherited from RangeValueEncoding, with no sort.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class NumberRangeValueEncoding : RangeValueEncoding, IRangeValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        public NumberRangeValueEncoding(IPlotDefinition2 plotDefinition, INumberDataFieldDefinition lowerFieldDefinition, INumberDataFieldDefinition upperFieldDefinition, bool excludeNulls) : base(plotDefinition, lowerFieldDefinition, upperFieldDefinition, excludeNulls) {
        }
    }
}
