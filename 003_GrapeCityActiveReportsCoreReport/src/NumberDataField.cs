/*
 * Numeric field definition. Its INumericDataField marker makes DataFieldValueConverter._toItem
 * read values as nullable doubles, checked before every other kind.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class NumberDataField : DataFieldBase, INumericDataField, IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        public NumberDataField(string name, string dataSource)
          : base(name, (DataType)ChartDataLoader.GetIntValue(14), dataSource)
        {
        }
    }
}
