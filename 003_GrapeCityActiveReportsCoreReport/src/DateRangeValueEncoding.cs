/*
 * Marks a range encoding whose lower and upper bounds are both date fields; identifier, label,
 * null handling and the absent sort all come unchanged from RangeValueEncoding.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class DateRangeValueEncoding : RangeValueEncoding, IRangeValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost {
        public DateRangeValueEncoding(IPlotDefinition2 plotDefinition, IDateDataFieldDefinition lowerFieldDefinition, IDateDataFieldDefinition upperFieldDefinition, bool excludeNulls) : base(plotDefinition, lowerFieldDefinition, upperFieldDefinition, excludeNulls) {
        }
    }
}
