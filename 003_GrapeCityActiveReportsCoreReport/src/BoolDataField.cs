/*
 * Field definition for boolean columns. DataFieldValueConverter._toItem routes IBasicDataField
 * fields like this one to its nullable-bool reader.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    internal class BoolDataField : DataFieldBase, IBasicDataField, IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        public BoolDataField(string name, string dataSource)
          : base(name, (DataType)ChartDataLoader.GetIntValue(21), dataSource)
        {
        }
    }
}
