/*
 * String field definition. Its IStringDataField marker makes DataFieldValueConverter._toItem read
 * values through DataValueReader._stringValueOrNull, once numeric fields are ruled out.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class StringDataField : DataFieldBase, IStringDataField, IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        public StringDataField(string name, string dataSource)
          : base(name, (DataType)ChartDataLoader.GetIntValue(3), dataSource)
        {
        }
    }
}
